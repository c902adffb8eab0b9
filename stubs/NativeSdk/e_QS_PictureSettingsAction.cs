// Stand-in for the native SDK's enum e_QS_PictureSettingsAction: the members that the code names.
public enum e_QS_PictureSettingsAction
{
    eQS_PictureSettingsAction_Invalid = 0,
}
