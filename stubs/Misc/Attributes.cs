// Stand-in for the serialization and designer attributes of the maker's suite (which cannot be had here).
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Serializing {
	public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }
	[Flags]
	public enum XtraSerializationFlags { None = 0, DefaultValue = 1, AutoScaleY = 2 }
	/// <summary>
	/// Every constructor discards its arguments, so reflection finds none of the visibility, order
	/// or flags that the DevExpress attribute exposes as properties.
	/// </summary>
	public class XtraSerializablePropertyAttribute : Attribute {
		public XtraSerializablePropertyAttribute() { }
		public XtraSerializablePropertyAttribute(XtraSerializationFlags flags) { }
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags) { }
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem, bool clearCollection, int order, XtraSerializationFlags flags) { }
	}
	public class XtraSerializablePropertyIdAttribute : Attribute {
		public XtraSerializablePropertyIdAttribute(int id) { }
	}
	public class DXDescriptionAttribute : DescriptionAttribute {
		public DXDescriptionAttribute(string description) : base(description) { }
	}
	public class XtraPropertyInfo {
		public XtraPropertyInfo(string name, object value) {
			Name = name;
			Value = value;
		}
		public string Name { get; }
		public object Value { get; }
	}
	public class XtraEventArgs : EventArgs {
		public XtraEventArgs(XtraPropertyInfo info) { Info = info; }
		public XtraPropertyInfo Info { get; }
	}
}
namespace DevExpress.Utils.Design {
	public class DXToolboxItemAttribute : ToolboxItemAttribute {
		public DXToolboxItemAttribute(bool defaultType) : base(defaultType) { }
	}
	public class ToolboxTabNameAttribute : Attribute {
		public ToolboxTabNameAttribute(string tabName) { }
	}
}
namespace DevExpress.Utils.Design.DataAccess {
	public class DataAccessMetadataAttribute : Attribute {
		public DataAccessMetadataAttribute(string supportedDataSourceTypes) { }
		public string SupportedProcessingModes { get; set; }
		public string Platform { get; set; }
	}
	public class CustomBindingPropertiesAttribute : Attribute {
		[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
		public class CustomBindingPropertyAttribute : Attribute {
			public CustomBindingPropertyAttribute(string propertyName, string displayName, string description) { }
		}
		public class DataMemberBindingPropertyWithSuggestAttribute : CustomBindingPropertyAttribute {
			public DataMemberBindingPropertyWithSuggestAttribute(string propertyName, string displayName, string description, string suggest, Type type = null) : base(propertyName, displayName, description) { }
		}
	}
}
namespace DevExpress.XtraEditors {
	public class DXCategoryAttribute : CategoryAttribute {
		public DXCategoryAttribute(string category) : base(category) { }
	}
	public class DXBrowsableAttribute : Attribute {
		public DXBrowsableAttribute(bool browsable) { }
	}
}
