using System;
using System.Collections.Generic;

/// <summary>
/// The player's mail box: mails in the order they came, each marked once read.
/// </summary>
public class MailManager
{
    public class Mail
    {
        public bool IsChecked;
    }

    public readonly List<Mail> MailLst = new List<Mail>();

    /// <summary>
    /// Drops every read mail; _onFail runs instead of _onSuccess when none was read.
    /// </summary>
    public void DeleteAllCheckedMail(Action _onSuccess, Action _onFail)
    {
        if (MailLst.RemoveAll(m => m.IsChecked) > 0)
        {
            _onSuccess();
        }
        else
        {
            _onFail();
        }
    }
}
