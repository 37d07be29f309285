/*
 * Dialog contract with three prompts: a plain alert, a confirm-style prompt returning bool, and an
 * action sheet returning a string, whose destruction and buttons arguments are optional.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DorvoRix.Framework
{
    public interface IMessageService
    {
        Task ShowAsync(string title, string message);
        Task<bool> ShowCancelAsync(string title, string message);
        Task<string> ShowActionSheet(string title, string cancel, string destruction = null, string[] buttons = null);

    }
}
