namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// Editing mode of the canvas and kind of a component.
    /// </summary>
    public enum MenuType { Normal, Line, Symbol, Label, Data, Button }

    /// <summary>
    /// Guide toolbar actions; the names equal the Tag strings of the guide buttons.
    /// </summary>
    public enum GuideType
    {
        Copy, Paste, Undo, Redo,
        PosForward, PosBackward, PosFront, PosBack,
        AlignTop, AlignBottom, AlignLeft, AlignRight, VerticalCenter, HorizontalCenter
    }

    /// <summary>
    /// On/off choices of the canvas settings; shown in the combo boxes by name, in this order.
    /// </summary>
    public enum VisibleType { Visible, Hide }

    /// <summary>
    /// Orientation of a line, while drawn and once placed.
    /// </summary>
    public enum LinearState { Horizontal, Vertical }

    public enum SymbolGroup { CB, SW, INCOMING, TRANSFORMER, COIL, FEEDER, GROUND, MOTOR }

    /// <summary>
    /// Meter status point shown by a breaker or switch symbol.
    /// </summary>
    public enum SymbolKey { STATUS_CB, STATUS_DI_1, STATUS_DI_2, STATUS_DI_3, STATUS_DI_4, STATUS_DI_5, STATUS_DI_6, STATUS_DI_7, STATUS_DI_8 }

    /// <summary>
    /// Measured value shown by a data label; the order is the order of the selection list.
    /// </summary>
    public enum LabelKey
    {
        VOL_AB_FUND, VOL_BC_FUND, VOL_CA_FUND, VOL_AVG_LL_FUND, VOL_A_FUND, VOL_B_FUND, VOL_C_FUND, VOL_AVG_LN_FUND,
        VOL_SYM_V1, VOL_SYM_V2, VOL_SYM_V0, VOL_SYM_FRQ,
        CUR_A_FUND, CUR_B_FUND, CUR_C_FUND, CUR_A_RMS, CUR_B_RMS, CUR_C_RMS, CUR_AVG_FUND, CUR_AVG_RMS,
        CUR_SYM_I1, CUR_SYM_I2, CUR_SYM_I0, CUR_SYM_A_H2, CUR_SYM_B_H2, CUR_SYM_C_H2,
        GND_GPT, GND_GCT_FUND, GND_GCT_RMS, GND_ZCT
    }

    /// <summary>
    /// How DialogService shows a dialog: modal, or not (Show).
    /// </summary>
    public enum EDialogHostType { ShowDialog, Show }

    public enum EMessagePopUpIconType { None, Warnig, Information }

    /// <summary>
    /// Buttons of a message dialog: OK only, or Yes and No.
    /// </summary>
    public enum EMessagePopUpBoxType { Confirm, YesNo }
}
