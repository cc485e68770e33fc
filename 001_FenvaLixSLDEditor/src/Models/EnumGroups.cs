/*
 * Extension methods that turn the SymbolGroup, LabelKey and SymbolKey enums into fixed English
 * display text. For LabelKey, a second method also supplies a numeric format string and a unit.
 * The text methods return any value they do not list as its enum text in parentheses.
 * ToDisplayContent instead returns volts for unlisted keys. The label and unit mappings are
 * separate switches, so adding a LabelKey needs a case in both to get a proper label and unit.
 */
using FenvaLix.SLDEditor.Properties;
using System;

namespace FenvaLix.SLDEditor.Models
{
    public static class EnumGroups
    {
        /// <summary>
        /// Gives the caption for a diagram symbol group.
        /// </summary>
        public static string ToDisplayString(this SymbolGroup it)
        {
            switch (it)
            {
                case SymbolGroup.CB:
                    return "Circuit Breaker";
                case SymbolGroup.SW:
                    return "Switch";
                case SymbolGroup.INCOMING:
                    return "Incoming";
                case SymbolGroup.TRANSFORMER:
                    return "Transformer";
                case SymbolGroup.COIL:
                    return "Coil";
                case SymbolGroup.FEEDER:
                    return "Feeder";
                case SymbolGroup.GROUND:
                    return "Ground";
                case SymbolGroup.MOTOR:
                    return "Motor ";
                default:
                    // Formatting an enum yields its member name, or its number for an undefined
                    // value, so 5 with no member shows as "(5)".
                    return String.Format("({0})", it);
            }
        }

        /// <summary>
        /// Gives the caption of a measured quantity shown on a diagram label. The cases cover
        /// voltages, frequency, currents and ground quantities.
        /// </summary>
        public static string ToDisplayString(this LabelKey it)
        {
            switch (it)
            {
                case LabelKey.VOL_AB_FUND: return "Fund. Volt. AB";
                case LabelKey.VOL_BC_FUND: return "Fund. Volt. BC";
                case LabelKey.VOL_CA_FUND: return "Fund. Volt. CA";
                case LabelKey.VOL_AVG_LL_FUND: return "Fund. Volt. LL Average";
                case LabelKey.VOL_A_FUND: return "Fund. Volt. A";
                case LabelKey.VOL_B_FUND: return "Fund. Volt. B";
                case LabelKey.VOL_C_FUND: return "Fund. Volt. C";
                case LabelKey.VOL_AVG_LN_FUND: return "Fund. Volt. LN Average";
                // The symmetrical-component voltage keys get their own captions here, separate
                // from the per-phase fundamental voltages.
                case LabelKey.VOL_SYM_V1: return "Volt. Symm. V1 LN";
                case LabelKey.VOL_SYM_V2: return "Volt. Symm. V2 LN";
                case LabelKey.VOL_SYM_V0: return "Volt. Symm. V0 LN";
                case LabelKey.VOL_SYM_FRQ: return "Frequency";
                case LabelKey.CUR_A_FUND: return "Fund. Curr. A";
                case LabelKey.CUR_B_FUND: return "Fund. Curr. B";
                case LabelKey.CUR_C_FUND: return "Fund. Curr. C";
                case LabelKey.CUR_A_RMS: return "RMS Curr. A";
                case LabelKey.CUR_B_RMS: return "RMS Curr. B";
                case LabelKey.CUR_C_RMS: return "RMS Curr. C";
                case LabelKey.CUR_AVG_FUND: return "Fund. Curr. Average";
                case LabelKey.CUR_AVG_RMS: return "RMS Curr. Average";
                case LabelKey.CUR_SYM_I1: return "Curr. Symm. I1";
                case LabelKey.CUR_SYM_I2: return "Curr. Symm. I2";
                case LabelKey.CUR_SYM_I0: return "Curr. Symm. I0";
                case LabelKey.CUR_SYM_A_H2: return "Curr.A H2";
                case LabelKey.CUR_SYM_B_H2: return "Curr.B H2";
                case LabelKey.CUR_SYM_C_H2: return "Curr.C H2";
                // The four ground keys each get their own caption here, separate from the phase
                // current captions.
                case LabelKey.GND_GPT : return "Fund. GPT";
                case LabelKey.GND_GCT_FUND : return "Fund. GCT";
                case LabelKey.GND_GCT_RMS : return "RMS GCT";
                case LabelKey.GND_ZCT : return "Fund. ZCT";
                default:
                    // Unlisted keys show as their enum text in parentheses, in the same way as the
                    // SymbolGroup method.
                    return String.Format("({0})", it);
            };
        }

        /// <summary>
        /// Returns a tuple of a .NET custom numeric format and a unit string. "0.000" always prints
        /// three decimals, so 12.5 shows as "12.500" and 0 shows as "0.000".
        /// </summary>
        public static (string, string) ToDisplayContent(this LabelKey it)
        {
            switch (it)
            {
                case LabelKey.VOL_AB_FUND:
                case LabelKey.VOL_BC_FUND:
                case LabelKey.VOL_CA_FUND:
                case LabelKey.VOL_AVG_LL_FUND:
                case LabelKey.VOL_A_FUND:
                case LabelKey.VOL_B_FUND:
                case LabelKey.VOL_C_FUND:
                case LabelKey.VOL_AVG_LN_FUND:
                case LabelKey.VOL_SYM_V1:
                case LabelKey.VOL_SYM_V2:
                case LabelKey.VOL_SYM_V0:
                    // All voltage keys, including the symmetrical components, share volts with
                    // three decimals.
                    return ("0.000", "V");
                case LabelKey.VOL_SYM_FRQ:
                    // Frequency is the only key whose unit is Hz.
                    return ("0.000", "Hz");
                case LabelKey.CUR_A_FUND:
                case LabelKey.CUR_B_FUND:
                case LabelKey.CUR_C_FUND:
                case LabelKey.CUR_AVG_FUND:
                case LabelKey.CUR_A_RMS:
                case LabelKey.CUR_B_RMS:
                case LabelKey.CUR_C_RMS:
                case LabelKey.CUR_AVG_RMS:
                case LabelKey.CUR_SYM_I1:
                case LabelKey.CUR_SYM_I2:
                case LabelKey.CUR_SYM_I0:
                case LabelKey.CUR_SYM_A_H2:
                case LabelKey.CUR_SYM_B_H2:
                case LabelKey.CUR_SYM_C_H2:
                    // Fundamental, RMS, average, symmetrical and H2 currents all use amperes.
                    return ("0.000", "A");
                case LabelKey.GND_GPT :
                    // GND_GPT is grouped with the voltages and shown in volts, while the other
                    // ground keys are shown in amperes.
                    return ("0.000", "V");
                case LabelKey.GND_GCT_FUND :
                case LabelKey.GND_GCT_RMS :
                    return ("0.000", "A");
                case LabelKey.GND_ZCT:
                    return ("0.000", "A");
                default:
                    // Any key not listed falls back to volts with three decimals, with no marker
                    // in the output.
                    return ("0.000", "V");
            };
        }

        /// <summary>
        /// Gives the caption for a status symbol: the circuit breaker or one of the digital inputs
        /// DI.1 through DI.8.
        /// </summary>
        public static string ToDisplayString(this SymbolKey it)
        {
            switch (it)
            {
                case SymbolKey.STATUS_CB:
                    return "Circuit Breaker";
                case SymbolKey.STATUS_DI_1:
                    return "DI.1";
                case SymbolKey.STATUS_DI_2:
                    return "DI.2";
                case SymbolKey.STATUS_DI_3:
                    return "DI.3";
                case SymbolKey.STATUS_DI_4:
                    return "DI.4";
                case SymbolKey.STATUS_DI_5:
                    return "DI.5";
                case SymbolKey.STATUS_DI_6:
                    return "DI.6";
                case SymbolKey.STATUS_DI_7:
                    return "DI.7";
                case SymbolKey.STATUS_DI_8:
                    return "DI.8";
                default:
                    // As in the other text methods, unlisted keys show as their enum text in
                    // parentheses.
                    return String.Format("({0})", it);
            }
        }
    }
}
