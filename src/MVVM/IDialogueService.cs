using System.Windows;
using System.Windows.Controls;

namespace ELREBEX.Framework.MVVM
{
    public interface IDialogueService
    {
        /// <summary>
        /// Used to show modal windows. Provides a dialogue box
        /// </summary>
        bool ShowDialogue(string messageBody, string messageTitle);
    }
}
