using System;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class Unit
    {
        /// <summary>Whether an amount in this unit is dealt in steps, and the step.</summary>
        [JsonProperty("IsSplit")] public bool IsSplit { get; set; }
        [JsonProperty("StepAmount")] public decimal StepAmount { get; set; }

        /// <summary>The unit's name and its factor, as the manage screen's helper text shows them.</summary>
        [JsonIgnore] public string symUnit => Desc;
        [JsonIgnore] public string unitLabelCode => Desc;
        [JsonIgnore] public decimal Multiplayer => Factor;

        /// <summary>An amount put on the unit's step (unchanged when it has none).</summary>
        public decimal Round(decimal amount) => StepAmount > 0 ? Math.Round(amount / StepAmount) * StepAmount : amount;
    }
}
