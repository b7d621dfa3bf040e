// Stand-in for the localizer base classes of the maker's suite (which cannot be had here).
using System.Collections.Generic;
using System.Resources;

namespace DevExpress.Utils.Localization {
	public abstract class ActiveLocalizerProvider<T> where T : struct {
		protected ActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer) { DefaultLocalizer = defaultLocalizer; }
		public XtraLocalizer<T> DefaultLocalizer { get; }
		public abstract XtraLocalizer<T> GetActiveLocalizer();
		public abstract void SetActiveLocalizer(XtraLocalizer<T> localizer);
	}
	public class DefaultActiveLocalizerProvider<T> : ActiveLocalizerProvider<T> where T : struct {
		XtraLocalizer<T> active;
		public DefaultActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer) : base(defaultLocalizer) { }
		public override XtraLocalizer<T> GetActiveLocalizer() { return active ?? DefaultLocalizer; }
		public override void SetActiveLocalizer(XtraLocalizer<T> localizer) { active = localizer; }
	}
	public abstract class XtraLocalizer<T> where T : struct {
		static ActiveLocalizerProvider<T> provider;
		Dictionary<T, string> table;
		public static XtraLocalizer<T> Active {
			get { return provider?.GetActiveLocalizer(); }
			set { provider?.SetActiveLocalizer(value); }
		}
		public static void SetActiveLocalizerProvider(ActiveLocalizerProvider<T> value) { provider = value; }
		/// <summary>
		/// Returns this same localizer in this stub, so no resource-based strings are ever loaded;
		/// the suite's localizers return one that reads its strings from resources.
		/// </summary>
		public virtual XtraLocalizer<T> CreateResXLocalizer() { return this; }
		protected abstract void PopulateStringTable();
		protected Dictionary<T, string> StringTable {
			get {
				if(table == null) {
					table = new Dictionary<T, string>();
					PopulateStringTable();
				}
				return table;
			}
		}
		protected void AddString(T id, string value) { StringTable[id] = value; }
		public virtual string GetLocalizedString(T id) {
			string result;
			return StringTable.TryGetValue(id, out result) ? result : string.Empty;
		}
	}
	public abstract class XtraResXLocalizer<T> : XtraLocalizer<T> where T : struct {
		readonly XtraLocalizer<T> embedded;
		ResourceManager manager;
		protected XtraResXLocalizer(XtraLocalizer<T> embeddedLocalizer) { embedded = embeddedLocalizer; }
		protected abstract ResourceManager CreateResourceManagerCore();
		protected override void PopulateStringTable() { }
		public override string GetLocalizedString(T id) {
			string result = null;
			try {
				result = (manager ?? (manager = CreateResourceManagerCore())).GetString(typeof(T).Name + "." + id);
			}
			catch(MissingManifestResourceException) { }
			return result ?? embedded.GetLocalizedString(id);
		}
	}
}
