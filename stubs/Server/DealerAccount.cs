// Stand-in of the dealing server: the news and mail it downloads to the app, and the web paths a logged-in session's token opens (password change, sending a mail, the bank accounts).
using System.Collections.Specialized;
using System.Net;
using System.Text.Json;
using System.Web;

namespace DealingServer;

public partial class Dealer
{
    // The logged-in sessions by the session id the login gave, which the web paths take as their token.
    readonly Dictionary<string, Session> webSessions = new();

    string WebSession(Session session)
    {
        var id = Guid.NewGuid().ToString("N");
        webSessions[id] = session;
        return id;
    }

    /// <summary>The data the app downloads by name: the news, or the user's mails, newest first; one item's details or one mail's body by its id; the statement; the dealing end points.</summary>
    Reply DownloadSymbolsParameters(Session session, Request request) => request["DownloadAddictionalParameters"] switch
    {
        "GetNews" when request["AccountID"] is { } id =>
            state.News.Find(n => n.ID.ToString() == id) is { } item ? Ok(WrappedText(item.Details)) : Reply.Refused("No news " + id + "."),
        "GetNews" => Ok(Wrapped(state.News.OrderByDescending(n => n.Time))),
        "GetMails" => Ok(Wrapped(Inbox(session).OrderByDescending(m => m.Time).Select(m => new { m.ID, SenderName = m.From, m.Subject, m.Time }))),
        "GetMailBody" => Inbox(session).Find(m => m.ID.ToString() == request["AccountID"]) is { } mail ? Ok(WrappedText(mail.Body)) : Reply.Refused("No mail " + request["AccountID"] + "."),
        "STATEMENT" => Statement(session, request),
        "GetEndPoints" => Ok(Wrapped(state.EndPoints)),
        var name => Reply.Refused("Unknown download " + name + "."),
    };

    static string WrappedText(string text) => JsonSerializer.Serialize(new Dictionary<string, string> { ["d"] = text }, Json);

    /// <summary>A web path under Base/api: a demo account's opening, or one for the session whose token the request carries (query or form).</summary>
    public (int, string) Web(HttpListenerRequest request, string path)
    {
        var form = request.HasEntityBody ? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()) : new NameValueCollection();
        string Field(string name) => request.QueryString[name] ?? form[name];
        lock (state)
        {
            if (request.HttpMethod + " " + path == "POST account/createDemo")
                return (200, CreateDemo(Field));
            if (Field("token") is not { } token || !webSessions.TryGetValue(token, out var session) || session.User == null)
                return (401, "\"Not logged in.\"");
            return (request.HttpMethod + " " + path) switch
            {
                "POST account/updateUserPassword" => (200, ChangePassword(session.User, Field("oldPassword"), Field("newPassword"), Field("newPasswordConfirm"))),
                "GET System/GetBankAccounts" => (200, JsonSerializer.Serialize(new { Data = state.BankAccounts, Error = (object)null })),
                "GET SendMessage" => (200, SendMessage(session.User, Field("Username"), Field("DeptIds"), Field("Subject"), Field("Body"))),
                _ => (404, "\"Not found.\""),
            };
        }
    }

    /// <summary>A mail from the logged-in user (to a department when one is named) is kept with the next id; one in another user's name is refused.</summary>
    string SendMessage(User user, string from, string deptId, string subject, string body)
    {
        var sent = string.Equals(from, user.Username, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(subject + body);
        if (sent)
            state.Mails.Add(new MailItem
            {
                ID = state.Mails.Count == 0 ? 1 : state.Mails.Max(m => m.ID) + 1,
                Time = DateTime.UtcNow,
                From = user.Username,
                DeptId = int.TryParse(deptId, out var dept) ? dept : null,
                Subject = subject,
                Body = body,
            });
        return JsonSerializer.Serialize(new { Successful = sent, ErrorsCount = sent ? 0 : 1 });
    }

    /// <summary>The old password must be the user's; the new one must be given, confirmed and differ from it.</summary>
    static string ChangePassword(User user, string oldPassword, string newPassword, string confirm)
    {
        var oldError = oldPassword == user.Password ? null : "The old password is wrong.";
        var newError = string.IsNullOrEmpty(newPassword) ? "Enter a new password."
            : newPassword != confirm ? "The passwords do not match."
            : newPassword == oldPassword ? "The new password is the old one." : null;
        var ok = oldError == null && newError == null;
        if (ok)
            user.Password = newPassword;
        return JsonSerializer.Serialize(new
        {
            OldPasswordError = oldError,
            NewPasswordError = newError,
            HasOldPasswordError = oldError != null,
            HasNewPasswordError = newError != null,
            OkNewPassword = ok,
        });
    }
}
