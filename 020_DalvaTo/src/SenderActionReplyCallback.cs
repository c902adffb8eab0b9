/*
 * Reply callback that carries the sender object along with the action result.
 */
namespace DalvaTo {
    public delegate void SenderActionReplyCallback(object sender, MqsResult result);
}
