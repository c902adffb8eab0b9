namespace TestApplication
{
    // The Data part of a reply; the tester shows the reply text itself, so it reads nothing from it.
    public class ResponseData
    {
    }
}
