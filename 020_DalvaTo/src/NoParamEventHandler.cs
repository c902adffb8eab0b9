/*
 * Delegate with no parameters and no return value.
 */
namespace DalvaTo {
    public delegate void NoParamEventHandler();
}
