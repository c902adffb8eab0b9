// Stand-ins for the members of 012's WinForms classes whose other halves are not in this tree: the list
// view's loading of a page's resources, the find dialog's search history, and the file-selection dialog's
// handlers (load, browse, create/open, version of the chosen culture's DLL). Each throws NotSupportedException.
using System;
using System.Collections;

namespace MIVAFEN
{
    public partial class ListViewControl
    {
        public void SetResorces(ResourceType eType, Hashtable resources) { throw Missing.Half("ListViewControl"); }
    }

    public partial class Finder
    {
        private void LoadParemeters() { throw Missing.Half("Finder"); }

        private void SaveParemeters() { throw Missing.Half("Finder"); }
    }

    public partial class FileSelection
    {
        private void OnFormLoad(object sender, EventArgs e) { throw Missing.Half("FileSelection"); }

        private void OnBrowse(object sender, EventArgs e) { throw Missing.Half("FileSelection"); }

        private void OnCreateOrOpen(object sender, EventArgs e) { throw Missing.Half("FileSelection"); }

        private void ChangeDllVersion() { throw Missing.Half("FileSelection"); }
    }

    static class Missing
    {
        internal static Exception Half(string className)
        {
            return new NotSupportedException("012: the other half of " + className + " is not in this tree");
        }
    }
}
