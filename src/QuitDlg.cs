/// <summary>
/// Quit confirmation popup; the menu keeps it hidden.
/// </summary>
public class QuitDlg : BasePopupUI
{
}
