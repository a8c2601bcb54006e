/*
 * Declares the program's classes as empty structs with fixed byte sizes, so their data is reached
 * only through byte offsets in the other files. Their size is what sizeof gives to @new and what
 * the runtime class records repeat. A size can't drop below the last offset in use:
 * CPreferenceDlg's 1116 bytes end with the current-page slot at +1112, and CHyperLink's 316 bytes
 * end with the timer id at +312.
 */
using System.Runtime.InteropServices;

// The program's own classes, sized from the highest offset the files touch.
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct CAboutDlgUI { }
[StructLayout(LayoutKind.Sequential, Size = 268)] internal struct CAddNewLayerDlg { }
[StructLayout(LayoutKind.Sequential, Size = 268)] internal struct CAddNewTempDlg { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CARRegistry { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CARRegistrySP { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CBaseDlgUI { }
[StructLayout(LayoutKind.Sequential, Size = 184)] internal struct CBmpButton { }
/// <summary>
/// Button table from +124 in 28-byte entries; at most 101 fit before the bitmap width at +2960.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 3036)] internal struct CCoolButtonBar { }
[StructLayout(LayoutKind.Sequential, Size = 620)] internal struct CCustomMsgBoxDlg { }
[StructLayout(LayoutKind.Sequential, Size = 1380)] internal struct CEditTempImgDlg { }
[StructLayout(LayoutKind.Sequential, Size = 384)] internal struct CEditTemplateDlg { }
[StructLayout(LayoutKind.Sequential, Size = 188)] internal struct CEditWithButton { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct CEvalutionDlgUI { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CFolderDlg { }
/// <summary>
/// Exactly the 844 bytes between +268 and +1112 of CPreferenceDlg, which embeds it; growing it
/// would run into that dialog's current-page slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 844)] internal struct CGeneralConfDlg { }
[StructLayout(LayoutKind.Sequential, Size = 292)] internal struct CHoverButton { }
[StructLayout(LayoutKind.Sequential, Size = 316)] internal struct CHyperLink { }
[StructLayout(LayoutKind.Sequential, Size = 612)] internal struct CImgResizingSettingDlg { }
[StructLayout(LayoutKind.Sequential, Size = 1904)] internal struct CMainDlgUI { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct CMyRedir { }
[StructLayout(LayoutKind.Sequential, Size = 1332)] internal struct COutputPreviewDlg { }
[StructLayout(LayoutKind.Sequential, Size = 1116)] internal struct CPreferenceDlg { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct CRedirector { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct CStarPDFWatermarkApp { }
[StructLayout(LayoutKind.Sequential, Size = 6228)] internal struct CStarPdfWatermarkDlg { }
/// <summary>
/// No size is given, so this is the 1 byte C# gives an empty struct.
/// </summary>
internal struct LogUtil { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct SrcFileInfo { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct TempInfo { }
/// <summary>
/// One cool-bar button entry; its 28 bytes are the stride CoolButtonBar_SetButtonData copies by.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _COOLBUTTONBAR_DATA { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct tagCONTROL { }

namespace TextDesigner
{
	[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct OutlineText { }
	[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct stBezier { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct stStart { }
}
