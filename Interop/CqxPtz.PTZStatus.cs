// The PTZ object's status, which 025 reads by offset and names by type.
public partial struct CqxPtz
{
    public enum PTZStatus { }
}
