// Stand-in for the native analytics agent CqaAgentVI, which is not in the tree. AgentVIHelper takes a
// pointer to it and reads nothing through it, so it is opaque here.
public struct CqaAgentVI
{
}
