// Stand-in for the host program's general helpers used by results handling (CalroVex.Utils and
// CalroVex.PublicInterfaces.Utils.Enums): documents, progress, argument checks and notifications.
using System;
using System.Collections.Generic;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.PublicInterfaces.Utils.Enums
{
    public enum NotificationLevel { Information, Warning, Error, Fatal, Critical, Severe, UserError, Debug, NetworkOperationError, Info = Information, SYS_ERROR = Error }
}

namespace CalroVex.Utils
{
    /// <summary>A document of the host's document view.</summary>
    public interface IAppDoc
    {
        /// <summary>The document's id.</summary>
        Guid Id { get; }
    }

    /// <summary>A document that was opened from, or is saved to, a file.</summary>
    public interface IAppDocMain : IAppDoc
    {
        string FileName { get; }
    }

    /// <summary>The user's display preferences for variables (units and the like), by variable name.</summary>
    public interface IVariablePreferences
    {
        string this[string name] { get; set; }
    }

    public class ProgressChangeEventArgs : EventArgs
    {
        public ProgressChangeEventArgs(int percentage)
        {
            Percentage = percentage;
        }

        public int Percentage { get; }
    }

    public static class CheckParameter
    {
        public static void ForNull(object value)
        {
            ForNull(value, null);
        }

        public static void ForNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }

    public class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs(NotificationLevel level, int code, string message)
        {
            Level = level;
            Code = code;
            Message = message;
        }

        public NotificationLevel Level { get; }
        public int Code { get; }
        public string Message { get; }
    }

    /// <summary>
    /// The host's notifications: each is kept in <see cref="Notifications"/> and handed to the
    /// host window, which shows it as a dialog.
    /// </summary>
    public static class MainAppNotify
    {
        /// <summary>A notification the host only records (in its notification list), without a dialog.</summary>
        public static void NotifyNoDialog(NotificationLevel level, int code, string message, Exception ex, bool logOnly = false)
        {
            Notifications.Add(new NotificationEventArgs(level, code, ex == null ? message : message + Environment.NewLine + ex.Message));
        }

        public static List<NotificationEventArgs> Notifications { get; } = new List<NotificationEventArgs>();

        public static event EventHandler<NotificationEventArgs> Notified;

        /// <summary>A notification the host shows as a dialog, with the exception that caused it.</summary>
        public static void NotifyDialog(NotificationLevel level, int code, string message, Exception ex, bool logOnly = false, bool modal = false, object owner = null)
        {
            NotifyDialog(level, code, ex == null ? message : message + Environment.NewLine + ex.Message);
        }

        public static void NotifyDialog(NotificationLevel level, int code, string message)
        {
            NotificationEventArgs e = new NotificationEventArgs(level, code, message);
            Notifications.Add(e);
            Notified?.Invoke(null, e);
        }

        /// <summary>A notification that is kept (and shown in the host's log) without a dialog.</summary>
        public static void NotifyNoDialog(NotificationLevel level, int code, string message)
        {
            Notifications.Add(new NotificationEventArgs(level, code, message));
        }
    }
}
