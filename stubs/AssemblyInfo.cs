// Stand-in for the maker's suite: the root namespace's assembly names that designer attributes name.
namespace DevExpress {
	public static class AssemblyInfo {
		public const string SRAssemblyDesignFull = "DevExpress.Design";
	}
}
