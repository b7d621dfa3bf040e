// Stand-in for the option base classes and DPI scaling of the maker's suite (which cannot be had here).
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Controls {
	public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);
	public class BaseOptionChangedEventArgs : EventArgs {
		public BaseOptionChangedEventArgs() : this(string.Empty, null, null) { }
		public BaseOptionChangedEventArgs(string name, object oldValue, object newValue) {
			Name = name;
			OldValue = oldValue;
			NewValue = newValue;
		}
		public string Name { get; }
		public object OldValue { get; }
		public object NewValue { get; }
	}
	public class BaseOptions : INotifyPropertyChanged {
		BaseOptionChangedEventHandler changedCore;
		int lockUpdate;
		bool changedInUpdate;
		public event BaseOptionChangedEventHandler Changed {
			add { AddChangedCoreHandler(value); }
			remove { RemoveChangedCoreHandler(value); }
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void AddChangedCoreHandler(BaseOptionChangedEventHandler handler) { changedCore += handler; }
		protected virtual void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler) { changedCore -= handler; }
		public virtual void BeginUpdate() { lockUpdate++; }
		public virtual void EndUpdate() {
			if(--lockUpdate > 0 || !changedInUpdate) return;
			changedInUpdate = false;
			OnChanged(new BaseOptionChangedEventArgs());
		}
		protected void OnChanged(string option, object oldValue, object newValue) {
			OnChanged(new BaseOptionChangedEventArgs(option, oldValue, newValue));
		}
		protected virtual void OnChanged(BaseOptionChangedEventArgs e) {
			if(lockUpdate > 0) {
				changedInUpdate = true;
				return;
			}
			RaiseOnChanged(e);
		}
		protected virtual void RaiseOnChanged(BaseOptionChangedEventArgs e) {
			changedCore?.Invoke(this, e);
			RaisePropertyChanged(e.Name);
		}
		protected virtual void RaisePropertyChanged(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		public virtual void Reset() {
			BeginUpdate();
			try {
				foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(this))
					if(pd.CanResetValue(this)) pd.ResetValue(this);
			}
			finally {
				EndUpdate();
			}
		}
		public virtual bool ShouldSerialize(IComponent owner = null) {
			foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(this))
				if(pd.ShouldSerializeValue(this)) return true;
			return false;
		}
	}
}
namespace DevExpress.Utils.DPI {
	public class ScaleHelper {
		public ScaleHelper() : this(1f, 1f) { }
		public ScaleHelper(float scaleFactorHorz, float scaleFactorVert) {
			ScaleFactorHorz = scaleFactorHorz;
			ScaleFactorVert = scaleFactorVert;
		}
		public float ScaleFactorHorz { get; }
		public float ScaleFactorVert { get; }
		public int ScaleHorizontal(int value) { return (int)Math.Round(value * ScaleFactorHorz); }
		public int ScaleVertical(int value) { return (int)Math.Round(value * ScaleFactorVert); }
	}
}
