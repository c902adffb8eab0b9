// Stand-in for the Cmx control library's enum e_BorderColor: the members that the code names.
public enum e_BorderColor
{
}
