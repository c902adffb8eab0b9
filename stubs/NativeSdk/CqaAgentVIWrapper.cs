// Stand-in for the native analytics agent's wrapper CqaAgentVIWrapper, which is not in the tree.
// Opaque: AgentVIHelper reads only the 32-bit GCHandle of the agent's sensor name table
// (Dictionary<int, string>) at byte offset 20, so the struct is 24 bytes.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
public struct CqaAgentVIWrapper
{
}
