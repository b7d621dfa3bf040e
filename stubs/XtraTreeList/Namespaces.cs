// Stand-in for namespaces of the tree list (the maker's suite, which cannot be had here) that src/ only imports.
namespace DevExpress.XtraTreeList.Accessibility { class Placeholder { } }
namespace DevExpress.XtraTreeList.Data.Helpers { class Placeholder { } }
namespace DevExpress.XtraTreeList.Drawing { class Placeholder { } }
namespace DevExpress.XtraTreeList.Editors { class Placeholder { } }
namespace DevExpress.XtraTreeList.Extensions { class Placeholder { } }
namespace DevExpress.XtraTreeList.Filtering { class Placeholder { } }
namespace DevExpress.XtraTreeList.Internal.Operations { class Placeholder { } }
namespace DevExpress.XtraTreeList.Localization { class Placeholder { } }
namespace DevExpress.XtraTreeList.Menu { class Placeholder { } }
namespace DevExpress.XtraTreeList.Policies { class Placeholder { } }
namespace DevExpress.XtraTreeList.StyleFormatConditions { class Placeholder { } }
namespace DevExpress.XtraTreeList.Utils { class Placeholder { } }
namespace DevExpress.XtraTreeList.ViewInfo.Internal { class Placeholder { } }
