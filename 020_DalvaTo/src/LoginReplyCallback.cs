/*
 * Reply callback that carries a login result and authorization information.
 */
namespace DalvaTo {
    public delegate void LoginReplyCallback(MqsResult result, MqsAuthorizationInfo info);
}
