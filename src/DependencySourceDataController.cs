/*
 * Finds the property descriptors for the predecessor, successor, dependency-type and lag fields of
 * a dependency list bound through the base list controller. LoadDescriptors clears the four
 * descriptors and then matches the requested names against the properties of the list's items.
 * Those properties are resolved from an ITypedList, then from the item type of a typed indexer,
 * and finally from the first item, which may be a dynamic object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Data;
using DevExpress.Data.Access;

namespace DevExpress.XtraGantt {
	public class DependencySourceDataController : ListSourceDataController {
		PropertyDescriptor succIdDescriptor;
		PropertyDescriptor predIdDescriptor;
		PropertyDescriptor dependencyTypeDescriptor;
		PropertyDescriptor lagDescriptor;
		public void LoadDescriptors(string predecessorFieldName,  string successorFieldName, string typeFieldName, string lagFieldName) {
			succIdDescriptor = null;
			predIdDescriptor = null;
			dependencyTypeDescriptor = null;
			lagDescriptor = null;
			// Without a bound list, all four descriptors stay null.
			if(ListSource == null) return;
			PropertyDescriptorCollection collection = GetDescriptorCollection(ListSource);
			if(collection == null) return;
			// Names are compared with case-sensitive equality. A field with no matching property
			// leaves its descriptor null, and one property can satisfy several names at once.
			foreach(PropertyDescriptor pd in collection) {
				if(pd.Name == lagFieldName) lagDescriptor = pd;
				if(pd.Name == successorFieldName) succIdDescriptor = pd;
				if(pd.Name == predecessorFieldName) predIdDescriptor = pd;
				if(pd.Name == typeFieldName) dependencyTypeDescriptor = pd;
			}
		}
		public PropertyDescriptor SuccIdDescriptor {
			get { return succIdDescriptor; }
		}
		public PropertyDescriptor PredIdDescriptor {
			get { return predIdDescriptor; }
		}
		public PropertyDescriptor DependencyTypeDescriptor {
			get { return dependencyTypeDescriptor; }
		}
		public PropertyDescriptor LagDescriptor {
			get { return lagDescriptor; }
		}
		/// <summary>
		/// An ITypedList supplies its own properties. Otherwise the list's indexer type is tried,
		/// and the first item is used only as a fallback.
		/// </summary>
		PropertyDescriptorCollection GetDescriptorCollection(IList dataSource) {
			if(dataSource == null)
				return null;
			if(dataSource is ITypedList)
				return (dataSource as ITypedList).GetItemProperties(null);
			PropertyDescriptorCollection propCollection = null;
			Type itemType = GetListItemPropertyType(dataSource);
			if(itemType != null)
				propCollection = TypeDescriptor.GetProperties(itemType);
			else if(dataSource.Count > 0) {
				object firstItem = dataSource[0];
				if(firstItem != null) {
					itemType = firstItem.GetType();
					// Only the first item's keys are read, so keys that appear only in later
					// dynamic items are not found.
					if(ExpandoPropertyDescriptor.IsDynamicType(itemType))
						propCollection = GetExpandoObjectProperties(firstItem);
					else
						propCollection = TypeDescriptor.GetProperties(firstItem);
				}
			}
			// An empty collection is treated the same as none, so callers only need to check for
			// null.
			if(propCollection == null || propCollection.Count == 0)
				return null;
			return propCollection;
		}
		/// <summary>
		/// In C# an indexer appears through reflection as a property named "Item". For example,
		/// List&lt;Task&gt; yields Task, while ArrayList's indexer returns object and is skipped.
		/// </summary>
		Type GetListItemPropertyType(IList list) {
			PropertyInfo[] infos = list.GetType().GetProperties();
			for(int i = 0; i < infos.Length; i++) {
				if("Item".Equals(infos[i].Name) && infos[i].PropertyType != typeof(object))
					return infos[i].PropertyType;
			}
			return null;
		}
		/// <summary>
		/// Builds one descriptor per key of a dictionary-like item. A null value gives that
		/// descriptor a null property type, and an item that is not such a dictionary yields null.
		/// </summary>
		protected virtual PropertyDescriptorCollection GetExpandoObjectProperties(object item) {
			IDictionary<string, object> dict = item as IDictionary<string, object>;
			if(dict == null)
				return null;
			List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
			foreach(KeyValuePair<string, object> pair in dict)
				descriptors.Add(new ExpandoPropertyDescriptor(null, pair.Key, pair.Value == null ? null : pair.Value.GetType()));
			return new PropertyDescriptorCollection(descriptors.ToArray());
		}
	}
}
