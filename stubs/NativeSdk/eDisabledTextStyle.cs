// Stand-in for the Cmx control library's enum eDisabledTextStyle: the members that the code names.
public enum eDisabledTextStyle
{
}
