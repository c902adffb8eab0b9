// Stand-in for the native SDK's e_LogicOperator: how bookmark conditions join. The code names each
// member under several spellings; they are one value each.
public enum e_LogicOperator
{
    and = 0,
    eLogicAndOperator = 0,
    e_LogicOperator_And = 0,
    or = 1,
    eLogicOrOperator = 1,
    e_LogicOperator_Or = 1
}
