using System.Collections.Generic;

namespace QUADETRA.POAIAP
{
    /// <summary>
    /// Maps each in-app product to its store product id. Purchase looks up one id here, and
    /// RestoreIAP queries all of the values.
    /// </summary>
    public class IAPAndroidProductIdDict
    {
        /// <summary>
        /// Every IAPProductEnum member needs an entry, or Purchase throws KeyNotFoundException for
        /// that product. Ids must match exactly what the store returns, because Purchase compares
        /// them with ==.
        /// </summary>
        public static Dictionary<IAPProductEnum, string> ProductEnumToProductId = new Dictionary<IAPProductEnum, string>
        {
            {IAPProductEnum.RemoveAds, "pldisableads"},
            {IAPProductEnum.GemDoubler, "plcoindoubler"},
            {IAPProductEnum.PhillGates, "plphillgates"},
            {IAPProductEnum.Rodrigo, "plrodrigo"},
            {IAPProductEnum.TwoLives, "pltwolives"},
            {IAPProductEnum.UnlockAll, "plunlockall"},
            {IAPProductEnum.Gems100, "pl_gems100"},
            {IAPProductEnum.Gems250, "pl_gems250"},
            {IAPProductEnum.Gems500, "pl_gems500"},
            {IAPProductEnum.Gems1000, "pl_gems1000"},
        };
    }
}
