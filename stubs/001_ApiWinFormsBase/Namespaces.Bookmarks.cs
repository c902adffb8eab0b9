// The bookmark dialogs name these namespaces of the native SDK's C++/CLI wrappers and web-service
// proxies in using directives; no type from them is named, so they stand here empty.
namespace CC.Server_Presentation_Module_WS { }
namespace QS { }
namespace QX_DIO { }
namespace SDKConstants { }
namespace CqxUtils { }
namespace CqwContainerAddIn { }
namespace CqRecorderWrapper { }
