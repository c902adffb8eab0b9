// Stand-in for the native SDK's site-tree selection mode (one item or several).
public enum ESelectionMode
{
    eSingleSelection = 0,
    eMultiSelection,
}
