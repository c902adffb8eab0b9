/*
 * Status part of a reply: a result code, its text and a context value.
 */
namespace TestApplication
{
    public class Header
    {
        // 0 is success
        public int Result { get; set; }
        public string Description { get; set; }
        public int Context { get; set; }
    }
}
