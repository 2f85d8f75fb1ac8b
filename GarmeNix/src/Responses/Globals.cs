/*
 * Holds server-wide settings read from JSON with Newtonsoft.Json. Each public property has a
 * JsonProperty attribute naming the exact JSON key it binds to, and a private field of the same
 * type sits beside it. The properties have setters but no getters, so Newtonsoft.Json can fill
 * them when deserializing but leaves them out when serializing.
 */
using Newtonsoft.Json;
namespace GarmeNix.Responses;

public class Globals
{
    private long clientConnectTimer;

    private long clientTimeoutTimer;

    private bool custumizeTradeMsg;

    private long dealerTreePriv;

    private string firstWhiteLabeledOffice;

    private bool multiSessionsAllowed;

    private long priceChangedTimer;

    private long validLotsLocation;

    private string webSecurityId;

    private double serverGmt;

    private double defaultLots;

    private long commCalcType;

    private int requoteTimer;

    [JsonProperty("ClientConnectTimer")]
    public long ClientConnectTimer
    {
        set
        {
        }
    }

    [JsonProperty("ClientTimeoutTimer")]
    public long ClientTimeoutTimer
    {
        set
        {
        }
    }

    [JsonProperty("CustumizeTradeMsg")]
    public bool CustumizeTradeMsg
    {
        set
        {
        }
    }

    [JsonProperty("DealerTreePriv")]
    public long DealerTreePriv
    {
        set
        {
        }
    }

    [JsonProperty("FirstWhiteLabeledOffice")]
    public string FirstWhiteLabeledOffice
    {
        set
        {
        }
    }

    [JsonProperty("MultiSessionsAllowed")]
    public bool MultiSessionsAllowed
    {
        set
        {
        }
    }

    [JsonProperty("PriceChangedTimer")]
    public long PriceChangedTimer
    {
        set
        {
        }
    }

    [JsonProperty("ValidLotsLocation")]
    public long ValidLotsLocation
    {
        set
        {
        }
    }

    /// <summary>
    /// The JSON key ends in upper-case "ID" while the property ends in "Id", so the attribute keeps
    /// the binding to the exact key.
    /// </summary>
    [JsonProperty("WebSecurityID")]
    public string WebSecurityId
    {
        set
        {
        }
    }

    [JsonProperty("ServerGMT")]
    public double ServerGmt
    {
        set
        {
        }
    }

    [JsonProperty("DefaultLots")]
    public double DefaultLots
    {
        set
        {
        }
    }

    [JsonProperty("CommCalcType")]
    public long CommCalcType
    {
        set
        {
        }
    }

    /// <summary>
    /// This property is internal and has no JsonProperty attribute, so Newtonsoft.Json's default
    /// contract resolver does not bind it from JSON.
    /// </summary>
    internal int RequoteTimer
    {
        set
        {
        }
    }
}
