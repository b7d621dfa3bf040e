// Stand-in for the data helpers of the maker's suite (which cannot be had here): a list source controller, expando descriptors, an array pool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Windows.Forms;

namespace DevExpress.Data {
	public class ListSourceDataController : IDisposable {
		IBindingList bindingList;
		public IList ListSource { get; private set; }
		public Type ForcedDataRowType { get; private set; }
		public event ListChangedEventHandler ListChanged;
		public event EventHandler ListSourceChanged;
		public void SetListSource(BindingContext context, object dataSource, string dataMember) {
			if(bindingList != null) bindingList.ListChanged -= OnListChanged;
			ListSource = dataSource == null ? null : ListBindingHelper.GetList(dataSource, dataMember) as IList;
			ForcedDataRowType = dataSource == null ? null : ListBindingHelper.GetListItemType(dataSource, dataMember);
			bindingList = ListSource as IBindingList;
			if(bindingList != null) bindingList.ListChanged += OnListChanged;
			ListSourceChanged?.Invoke(this, EventArgs.Empty);
		}
		void OnListChanged(object sender, ListChangedEventArgs e) { ListChanged?.Invoke(this, e); }
		public virtual void Dispose() {
			if(bindingList != null) bindingList.ListChanged -= OnListChanged;
			bindingList = null;
			ListSource = null;
		}
	}
}
namespace DevExpress.Data.Access {
	public class ExpandoPropertyDescriptor : PropertyDescriptor {
		readonly Type type;
		public ExpandoPropertyDescriptor(object owner, string name, Type type) : base(name, null) { this.type = type ?? typeof(object); }
		public static bool IsDynamicType(Type type) { return typeof(IDynamicMetaObjectProvider).IsAssignableFrom(type) && typeof(IDictionary<string, object>).IsAssignableFrom(type); }
		public override Type ComponentType { get { return typeof(IDictionary<string, object>); } }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType { get { return type; } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
		public override object GetValue(object component) {
			object value;
			return ((IDictionary<string, object>)component).TryGetValue(Name, out value) ? value : null;
		}
		public override void SetValue(object component, object value) {
			((IDictionary<string, object>)component)[Name] = value;
			OnValueChanged(component, EventArgs.Empty);
		}
	}
}
namespace DevExpress.Data.Helpers {
	public static class LohPooled {
		public static readonly Pool ArrayPool = new Pool();
		public sealed class Pool {
			readonly Dictionary<Type, Array> free = new Dictionary<Type, Array>();
			public T[] Get<T>(int count) {
				Array array;
				if(free.TryGetValue(typeof(T), out array) && array.Length >= count) {
					free.Remove(typeof(T));
					return (T[])array;
				}
				return new T[count];
			}
			public void Put<T>(T[] array) { free[typeof(T)] = array; }
		}
	}
}
