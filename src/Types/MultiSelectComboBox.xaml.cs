/*
 * Item model for a multi-select combo box whose display name, selection flag and value each raise
 * PropertyChanged when set, so bound views can refresh.
 */
using System.ComponentModel;

namespace AutoMate.Plugins.Types;

public class MultiSelectComboBoxItem : INotifyPropertyChanged
{
		#region Declarations

		private string _displayName;
		private bool _isSelected;
		private object _itemValue;

		/// <summary>
		/// Static, so all items share one Text, and ToString returns that same value for every
		/// item.
		/// </summary>
		public static string Text { get; set; }

		#endregion Declarations

		#region Properties

		public string DisplayName { get => _displayName; set { _displayName = value; NotifyPropertyChanged("DisplayName"); } }
		public bool IsSelected { get => _isSelected; set { _isSelected = value; NotifyPropertyChanged("IsSelected"); } }
		public object ItemValue { get => _itemValue; set { _itemValue = value; NotifyPropertyChanged("ItemValue"); } }

		#endregion Properties

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is attached; setters call it even when the value is
		/// unchanged.
		/// </summary>
		protected void NotifyPropertyChanged(string propertyName)
		{
				if (PropertyChanged != null)
				{
						PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
		}

		#region Overridded Method

		public override string ToString()
		{
				return MultiSelectComboBoxItem.Text;
		}

		#endregion
}
