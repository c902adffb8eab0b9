// 001's files name these namespaces of the native SDK's C++/CLI wrappers in using directives; no type
// from them is named, so they stand here empty.
namespace CqxInfra { }
namespace UrsaMajorApiCLR { }
namespace SiteTypeEx { }
namespace Dk.LoggerManagedWrapper { }
namespace CqxiDbAccess { }
namespace CqxWinForms { }
