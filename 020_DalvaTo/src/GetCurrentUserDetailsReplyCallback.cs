/*
 * Reply callback that carries a result, a user name and a user priority.
 */
namespace DalvaTo {
    public delegate void GetCurrentUserDetailsReplyCallback (MqsResult result, string sUserName, uint userPriority);
}
