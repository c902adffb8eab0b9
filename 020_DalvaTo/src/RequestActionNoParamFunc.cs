/*
 * Request delegate that takes only an action reply callback; its bool return is marshaled as one
 * byte.
 */
namespace DalvaTo {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal delegate bool RequestActionNoParamFunc(ActionReplyCallback callback);
}
