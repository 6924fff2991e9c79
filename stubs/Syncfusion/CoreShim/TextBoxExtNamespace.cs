// Stand-in for the namespace Syncfusion.Windows.Forms.Tools.TextBoxExt, which the Prime* text boxes import.
// Not part of the Syncfusion stand-in assembly (that holds the class TextBoxExt of the same name): the Core
// project compiles this file itself, so its `using` lines find a namespace (SYNCFUSION.md 1.3).
namespace Syncfusion.Windows.Forms.Tools.TextBoxExt
{
}
