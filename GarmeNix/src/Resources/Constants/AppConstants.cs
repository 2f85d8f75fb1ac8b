/*
 * Compile-time strings used across the app: a default server label, three theme names whose values
 * equal their identifiers, lowercase boolean text, an empty string, and the base address, header
 * parts and relative paths for the social trading API.
 */
using System;

namespace GarmeNix.Resources.Constants
{
    public static partial class AppConstants
    {
        #region Server Constants
        public const string DefaultServerName = "Sample Brokerage DEMO";
        #endregion

        #region Theme Constants 
        public const string SystemAppTheme = "SystemAppTheme";
        public const string DarkAppTheme = "DarkAppTheme";
        public const string LightAppTheme = "LightAppTheme";
        #endregion

        #region Boolean Constants
        /// <summary>
        /// bool.Parse ignores case, so bool.Parse(True) gives true, but bool.ToString() yields
        /// "True", which does not equal this constant in an ordinal comparison.
        /// </summary>
        public const string True = "true";
        public const string False = "false";
        #endregion

        #region String Constants
        public const string EmptyString = "";
        #endregion


        #region Social Trading API constants
        /// <summary>
        /// Has no trailing slash, and every path below starts with one, so SocialTradingURL +
        /// GetProfileInfoAPI has exactly one slash at the join.
        /// </summary>
        public const string SocialTradingURL = "https://social.tradinghub.example/api";
        public const string AuthorizationHeader ="authorization";
        /// <summary>
        /// The trailing space separates the scheme from the token when concatenated: BearerToken +
        /// "abc" gives "Bearer abc".
        /// </summary>
        public const string BearerToken = "Bearer ";

        public const string PostLoginAPI = "/token";
        public const string PostEditProfileAPI = "/v1/EditProfile";
        public const string PostForgotPasswordAPI = "/v1/ForgotPassword";
        public const string PostAddVFXAccountAPI = "/v1/AddVFXAccount";
        public const string PostSubscribeAPI = "/v1/Subscribe";
        public const string GetMyVFXAccountsAPI = "/v1/GetMyVFXAccounts";
        public const string GetAllProvidersAPI = "/v1/GetAllProviders";
        public const string GetProfileInfoAPI = "/v1/GetProfileInfo";
        public const string GetMySignalsAPI = "/v1/GetMySignals";
        public const string GetMySubscriptionsAPI = "/v1/GetMySubscriptions";
        public const string GetFillStatisticsAPI = "/v1/GetFillStatistics";
        public const string GetGatewaysAPI = "/v1/GetGateways";
        /// <summary>
        /// Unlike the other paths, this one ends in a fixed "/1" segment that is part of the
        /// constant.
        /// </summary>
        public const string GetSubscriptionAccAPI = "/v1/GetSubscriptionAcc/1";
        #endregion




    }
}
