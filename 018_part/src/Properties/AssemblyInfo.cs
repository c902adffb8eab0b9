// AgentVIHelper is internal: the agent that calls it sat in this assembly. Its example and tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AgentVIExample")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AgentVI.Tests")]
