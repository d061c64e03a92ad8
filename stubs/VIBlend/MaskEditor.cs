// Replacement for the MaskEditor of VIBlend.WPF.Editors, outside code that is not served here.
// AddInputView.xaml declares it only as <vi:MaskEditor x:Name="chip" />, setting no member, and no
// code uses "chip", so here it is a plain text box.
using System.Windows.Controls;

namespace VIBlend.WPF.Controls
{
	public class MaskEditor : TextBox
	{
	}
}
