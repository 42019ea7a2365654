/// <summary>
/// The UI layers in the order of Game_Manager.UILayer_List: ApplyLayerState shows the layer whose
/// index equals the cast state.
/// </summary>
public enum Layer_State
{
    Layer_Logo,
    Layer_Title,
    Layer_InGame,
    Layer_Shop,
    Layer_Setting,
    Layer_Result,
    Layer_continue,
}
