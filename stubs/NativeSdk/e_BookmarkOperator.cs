// Stand-in for the native SDK's e_BookmarkOperator: the comparison of one bookmark condition.
public enum e_BookmarkOperator
{
    eq = 0,
    neq = 1,
    contains = 2,
    higherThan = 3,
    lowerThan = 4,
    between = 5
}
