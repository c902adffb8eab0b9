/*
 * Reply callback that carries a result and an array of sites.
 */
namespace DalvaTo {
    public delegate void GetListOfSitesReplyCallback(MqsResult result, MqsSite[] sites);
}
