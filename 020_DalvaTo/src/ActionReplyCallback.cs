/*
 * Callback type that receives only the result of an action request.
 */
namespace DalvaTo {
    public delegate void ActionReplyCallback (MqsResult result);
}
