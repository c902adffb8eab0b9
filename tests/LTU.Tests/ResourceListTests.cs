/*
 * Drives the resource list's column-click handler against a real ListView in a shown form and
 * checks the row order it leaves. ShowList fills three rows, attaches a list allocated from
 * NativeArena to the view and stores the sortable flag in it. ClickColumn builds a click
 * notification for one column, calls the handler and reads back the first-column texts.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The resource list's column sort, through its column-click handler, on a list shown in a window.</summary>
public unsafe class ResourceListTests
{
    /// <summary>
    /// Adds Open, Close and Save with their translations, in that order, then shows the form and
    /// attaches the list to the view; bSortable goes into the list's memory, and with 0 a click
    /// leaves the rows as added.
    /// </summary>
    static CResourceList* ShowList(Form form, ListView view, int bSortable)
    {
        view.View = View.Details;
        view.Columns.Add("Original");
        view.Columns.Add("Translation");
        foreach (string[] row in new[] { new[] { "Open", "Ouvrir" }, new[] { "Close", "Fermer" }, new[] { "Save", "Enregistrer" } })
            view.Items.Add(new ListViewItem(row));
        form.Controls.Add(view);
        form.Show();
        CResourceList* list = (CResourceList*)NativeArena.Alloc(sizeof(CResourceList));
        CWnd.Attach((CWnd*)list, view);
        *(int*)((byte*)list + 356) = bSortable;
        return list;
    }

    /// <summary>
    /// Returns the first-column texts from top to bottom, so any sort shows as a changed order of
    /// the original strings.
    /// </summary>
    static string[] ClickColumn(CResourceList* list, ListView view, int column)
    {
        tagNMLISTVIEW click;
        *(int*)((byte*)&click + 12) = -1;
        *(int*)((byte*)&click + 16) = column;
        // Starts at 1 so the check below proves the handler itself wrote 0.
        int result = 1;
        Module1.ResourceList_OnColumnClick(list, (tagNMHDR*)&click, &result);
        Assert.Equal(0, result);
        return view.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
    }

    [Fact]
    public void AColumnClickSortsByThatColumnAndAgainTheOtherWay()
    {
        using (Form form = new Form())
        {
            ListView view = new ListView();
            CResourceList* list = ShowList(form, view, 1);

            // The first click on column 0 sorts ascending; a second click on the same column
            // reverses it.
            Assert.Equal(new[] { "Close", "Open", "Save" }, ClickColumn(list, view, 0));
            Assert.Equal(new[] { "Save", "Open", "Close" }, ClickColumn(list, view, 0));
            // Another column starts ascending again: Enregistrer, Fermer, Ouvrir.
            Assert.Equal(new[] { "Save", "Close", "Open" }, ClickColumn(list, view, 1));
            // Subitems moved with their rows, so Save's translation now heads the list.
            Assert.Equal("Enregistrer", view.Items[0].SubItems[1].Text);
        }
    }

    [Fact]
    public void AListThatDoesNotAllowSortingKeepsItsOrder()
    {
        using (Form form = new Form())
        {
            ListView view = new ListView();
            CResourceList* list = ShowList(form, view, 0);

            Assert.Equal(new[] { "Open", "Close", "Save" }, ClickColumn(list, view, 0));
        }
    }
}
