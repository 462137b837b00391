// Stand-in for the third-party rich-text control FreeTextBoxControls.FreeTextBox,
// which NuGet does not serve: a multi-line text box whose Text the pages read and set.
namespace FreeTextBoxControls
{
    public class FreeTextBox : System.Web.UI.WebControls.TextBox
    {
        public FreeTextBox()
        {
            TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
        }
    }
}
