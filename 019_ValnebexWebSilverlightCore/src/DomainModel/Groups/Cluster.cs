/*
 * Named cluster that holds a group collection; Name is written as an XML attribute and raises a
 * change notification only when the new value differs.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Groups
{
	public class Cluster : NotifyPropertyChangedBase
	{
		private string _name = string.Empty;
		/// <summary>
		/// Groups has no setter, so this one instance is kept and callers change its contents.
		/// </summary>
		private GroupsCollection _groups = new GroupsCollection();

		[XmlAttribute]
		public string Name
		{
			get { return _name; }

			set
			{
				if (_name != value)
				{
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public GroupsCollection Groups
		{
			get { return _groups; }
		}
	}
}
