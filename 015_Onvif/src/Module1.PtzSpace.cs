internal partial class Module1
{
    /// <summary>
    /// Returns null unless the range at offset 0 is valid, as bte and btf do for the ranges at 8
    /// and 16.
    /// </summary>
    internal static unsafe DoubleRange* btd(PtzSpace* d) {
        nint h;
        if (bsy((DoubleRange*)d)) {
            h = (nint)d;
        } else {
            h = 0;
        }
        return (DoubleRange*)h;
    }
}
