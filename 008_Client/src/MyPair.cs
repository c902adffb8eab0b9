namespace Client
{
    /// <summary>
    /// Two values held together: the pairs of old and new XML attributes and nodes that the XML
    /// difference compares.
    /// </summary>
    internal class MyPair<T1, T2>
    {
        internal T1 First;
        internal T2 Second;

        internal MyPair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }
    }
}
