// Stand-in of the dealing server: the session protocol's frames, read and written on the server's side.
using System.Text;

namespace DealingServer;

/// <summary>One request frame, "Command|N!parameters@", with its parameters decoded.</summary>
public record Request(string Command, int Number, Dictionary<string, string> Parameters)
{
    public string this[string name] => Parameters.TryGetValue(name, out var v) ? v : null;
}

/// <summary>The server's answer: result code (negative when refused), error text and payload.</summary>
public record Reply(int ResultCode, string Error, string Payload)
{
    public static Reply Refused(string error) => new(-1, error, "");
}

public static class Protocol
{
    // The separators that the app's ClientRequest writes between a parameter's name and value
    // (TKN_END) and between parameters (ParamSep); a missing value comes as INVALID_PARAMETER.
    public const string ParamSep = "G)_";
    public const string TknEnd = "s?<";
    public const string InvalidParameter = "X$#INVALID";

    /// <summary>Takes every whole frame off the front of the text received so far.</summary>
    public static List<Request> ReadFrames(StringBuilder pending)
    {
        var requests = new List<Request>();
        int end;
        while ((end = pending.ToString().IndexOf('@')) >= 0)
        {
            var frame = pending.ToString(0, end);
            pending.Remove(0, end + 1);
            if (frame.Length > 0)
                requests.Add(ParseFrame(frame));
        }
        return requests;
    }

    public static Request ParseFrame(string frame)
    {
        int bar = frame.IndexOf('|'), bang = frame.IndexOf('!', bar + 1);
        var parameters = new Dictionary<string, string>();
        foreach (var part in frame[(bang + 1)..].Split(ParamSep, StringSplitOptions.RemoveEmptyEntries))
        {
            var nameValue = part.Split(TknEnd, 2);
            parameters[nameValue[0]] = nameValue[1] == InvalidParameter ? null : Decrypt(nameValue[1]);
        }
        return new Request(frame[..bar], int.Parse(frame[(bar + 1)..bang]), parameters);
    }

    /// <summary>
    /// "N!resultCode;error;payload@": the error text goes plain (so it holds none of ";!@"), the
    /// payload encrypted, as the app's VFXToken.DecryptServerParameters reads it. The app drops a
    /// reply with neither, so an answer always carries one.
    /// </summary>
    public static string FormatReply(int number, Reply reply) =>
        $"{number}!{reply.ResultCode};{reply.Error};{(reply.Payload.Length == 0 ? "" : Encrypt(reply.Payload))}@";

    /// <summary>
    /// A message the server sends of its own accord: "TOKEN!field;field…@", numbered by its token
    /// (above the app's request numbers 0 to 9), each field encrypted as a payload is.
    /// </summary>
    public static string FormatMessage(int token, params string[] fields) =>
        $"{token}!{string.Join(";", fields.Select(Encrypt))}@";

    public static string Encrypt(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

    public static string Decrypt(string text) => Encoding.UTF8.GetString(Convert.FromBase64String(text));
}
