/*
 * Integer message codes, each given an explicit value rather than taking its position, so the
 * order of members in the source has no effect on the numbers. Values fall in 0–14, in 101 up into
 * the 370s, and at 997 and 998; numbers in the gaps, such as 15 to 100, have no name. No two
 * members share a value, so converting any listed number back gives exactly one name. The
 * underlying type is int, and default(TokensEnum) is UNDEFINED.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Connectivity;
using Plugin.FirebasePushNotification;
using System.Runtime.CompilerServices;
using GarmeNix.Views;
using VFXConnections;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    public enum TokensEnum
    {
        /// <summary>
        /// Zero is the value of an unassigned field or of default(TokensEnum), so an unset token
        /// reads as UNDEFINED.
        /// </summary>
        UNDEFINED = 0,

        LOGIN_TOKEN = 1,

        RESULT_LOST_TOKEN = 2,

        RESULT_OK_TOKEN = 3,

        RESULT_TOKEN = 4,

        ERROR_TOKEN = 5,

        RESULT_COUNT_TOKEN = 6,

        NO_ROWS_TOKEN = 7,

        CONNECT_HANDCHAKE_TOKEN = 8,

        MESSAGE_TOKEN = 9,

        SESSION_LOGGED_ON_TOKEN = 10,


        SESSION_LOGGED_OFF_TOKEN = 11,

        DISCONNECT_TOKEN = 12,

        TIME_TOKEN = 13,

        /// <summary>
        /// This is the last member of the low block; the next value jumps to 101. Casting, for
        /// example, 50 to TokensEnum still succeeds, but Enum.IsDefined returns false for it.
        /// </summary>
        ROUT_SERVER_TOKEN = 14,


        GET_PRICES_TOKEN = 101,

        GETOPENPOS_TOKEN = 102,

        START_MARKET_TOKEN = 103,

        GET_ALL_SYMBOLS_TOKEN = 104,

        GET_ACCOUNTS_TOKEN = 105,

        GET_SUMMARIES_TOKEN = 106,

        NEW_ORDER_TOKEN = 107,

        ACCEPT_ORDER_TOKEN = 108,

        REJECT_ORDER_TOKEN = 109,

        TIMER_EXPIRED_TOKEN = 110,

        GET_PENDING_ORDERS_TOKEN = 111,

        KILL_ORDER_TOKEN = 112,

        CLOSE_POS_ORDER_TOKEN = 113,

        GET_ONE_POS_TOKEN = 114,

        NEW_LIMIT_ORDER_TOKEN = 115,

        UPDATE_LIMIT_ORDER_TOKEN = 116,

        DELETE_LIMIT_ORDER_TOKEN = 117,

        GET_SL_TP_TOKEN = 118,

        NEW_SL_TP_TOKEN = 119,

        DELETE_SL_TP_ORDER_TOKEN = 120,

        GET_ACCOUNT_HISTORY_TOKEN = 121,

        GET_STMT_ACCOUNTS_TOKEN = 122,

        GET_STMT_ACC_TRANS_TOKEN = 123,

        GET_STMT_ACC_POS_TOKEN = 124,

        /// <summary>
        /// Declared among the 12x values but numbered 263. Enum.GetValues lists members by value,
        /// not by declaration order, so this member comes out after 262.
        /// </summary>
        GET_STMT_PENDING_ORDERS_TOKEN = 263,

        ACCOUNT_CREATED_TOKEN = 125,

        CHANGE_PASSWORD_TOKEN = 126,

        CLOSE_HEDGE_TOKEN = 127,

        GET_SYMBOL_HISTORY_TOKEN = 128,

        /// <summary>
        /// 296 and 297 sit far from GET_SYMBOL_HISTORY_TOKEN (128) despite the shared prefix, so
        /// related names are not adjacent in value.
        /// </summary>
        GET_SYMBOL_HISTORY_SCROLL_TOKEN = 296,

        GET_SYMBOL_HALF_TICK_TOKEN = 297,

        SEND_SUMMARY_SMS_TOKEN = 129,

        GET_DELIVERY_ITEMS_TOKEN = 130,

        /// <summary>
        /// The delivery item members use 136, 143 and 144, interleaved with other groups, while 131
        /// to 135 follow below them.
        /// </summary>
        NEW_DELIVERY_ITEM_TOKEN = 136,

        UPDATE_DELIVERY_ITEM_TOKEN = 143,

        DELETE_DELIVERY_ITEM_TOKEN = 144,

        BROADCAST_MSG_TOKEN = 131,

        GET_PRIVS_TOKEN = 132,

        NEW_POSITION_TOKEN = 133,

        CLOSE_POSITION_TOKEN = 134,

        UPDATE_POSITION_TOKEN = 135,

        CHAT_ON_TOKEN = 137,

        CHAT_OFF_TOKEN = 138,

        /// <summary>
        /// Enum.Parse matches names case-sensitively by default, so parsed text must use the exact
        /// spelling declared here.
        /// </summary>
        MARKET_ORDER_RECIEVED_TOKEN = 139,
        DLR_ACCEPT_MARKET_ORDER_TOKEN = 140,

        DLR_REJECT_MARKET_ORDER_TOKEN = 141,

        DLR_CHANGE_MARKET_ORDER_TOKEN = 142,

        ACCOUNT_TRANS_TOKEN = 145,

        NEW_CLIENT_TOKEN = 153,

        GET_CLIENT_INFO_TOKEN = 154,

        UPDATE_CLIENT_INFO_TOKEN = 155,

        NEW_OFFICE_TOKEN = 156,

        GET_OFFICE_INFO_TOKEN = 157,

        UPDATE_OFFICE_INFO_TOKEN = 158,
        DELETE_CLIENT_TOKEN = 159,

        NEW_ACCOUNT_TOKEN = 160,

        UPDATE_ACCOUNT_TOKEN = 161,

        DELETE_ACCOUNT_TOKEN = 162,

        GET_CLOSE_POS_TOKEN = 163,

        UPDATE_CLOSE_POS_TOKEN = 164,

        DELETE_POSITION_TOKEN = 165,

        DELETE_CLOSE_POS_TOKEN = 166,

        UPDATE_ACCOUNT_TRANS_TOKEN = 167,

        DELETE_ACCOUNT_TRANS_TOKEN = 168,

        UPDATE_SL_TP_ORDER_TOKEN = 169,

        SEND_MAIL_TO_UN_TOKEN = 170,

        GET_MAIL_TOKEN = 171,

        DELETE_MAIL_TOKEN = 172,

        GET_ALL_MAILS_TOKEN = 173,

        NEW_ALERT_TOKEN = 174,

        UPDATE_ALERT_TOKEN = 175,

        DELETE_ALERT_TOKEN = 176,

        /// <summary>
        /// One of several members without the _TOKEN suffix, along with GET_FIXED_ORDER,
        /// GET_ALL_PROVIDER and SEND_OTP; parsing by name must leave the suffix off for these.
        /// </summary>
        GENERATE_DEMO_ACCOUNT = 177,

        CHANGE_CLIENT_PARAM_TOKEN = 178,
        /// <summary>
        /// 183 is placed next to 178; 179 through 182 are declared further down, with 179 under
        /// TRANSFER_DEALER_TOKEN.
        /// </summary>
        GET_CLIENT_PARAM_TOKEN = 183,

        /// <summary>
        /// 295 is declared well before the 29x run it belongs to by number.
        /// </summary>
        COPY_PARAM_TOKEN = 295,

        GET_FLOATING_STATUS_TOKEN = 180,

        GET_SETTLED_STATUS_TOKEN = 181,

        GET_ONLINE_SESSIONS_TOKEN = 182,

        ADD_NEW_DEALER_TOKEN = 184,

        DELETE_DEALER_TOKEN = 185,

        GET_DEALER_GENERAL_PARAM_TOKEN = 186,

        GET_DEALER_SYMBOLS_PARAM_TOKEN = 187,

        GET_DEALER_PRIVS_PARAM_TOKEN = 188,

        CHANGE_DEALER_PARAM_TOKEN = 189,

        UPDATE_DEALER_INFO_TOKEN = 191,

        GET_ALL_DEALERS_TOKEN = 192,

        GET_DEPARTMENTS_TOKEN = 193,

        SEND_MAIL_TO_DEP_TOKEN = 194,

        GET_TRANS_LOG_TOKEN = 201,
        GET_REPORT_TOKEN = 202,

        GET_SYMBOLS_FACTORS_TOKEN = 203,

        CHANGE_SYMBOL_FACTORS_TOKEN = 204,

        DISCONNECT_SESSION_TOKEN = 205,

        DISCONNECT_ALL_SESSIONS_TOKEN = 206,

        GET_GENERAL_FACTORS_TOKEN = 207,
        CHANGE_GENERAL_FACTORS_TOKEN = 208,

        TRANSFER_CLIENT_TOKEN = 214,
        /// <summary>
        /// 179 fills the gap between 178 and 180 left by the client-parameter members above.
        /// </summary>
        TRANSFER_DEALER_TOKEN = 179,

        NEW_OTHER_CLIENT_TOKEN = 215,

        UPDATE_OTHER_CLIENT_TOKEN = 216,

        GET_OTHER_CLIENT_INFO_TOKEN = 217,

        GET_WEEK_SCHEDUAL_FLAGS_TOKEN = 218,

        UPDATE_WEEK_SCHEDUAL_FLAGS_TOKEN = 219,
        GET_SMS_EMAIL_CONFIG_TOKEN = 220,

        UPDATE_SMS_EMAIL_CONFIG_TOKEN = 221,
        /// <summary>
        /// 224 follows 221, leaving 222 and 223 unnamed; the next value jumps to 231.
        /// </summary>
        GET_ACCOUNT_COMPLEMENT_DATA_TOKEN = 224,

        GET_ALL_ALERTS_TOKEN = 231,

        MARKET_DATA_TOKEN = 243,

        ORDER_AUDIT_TOKEN = 245,

        MARKET_ORDER_TOKEN = 248,

        ACCOUNT_LIQUIDATED_TOKEN = 249,

        SUMMARIES_CHANGED_TOKEN = 250,

        NEW_ACCOUNT_HISTORY_TOKEN = 251,

        DELETE_ACCOUNT_HISTORY_TOKEN = 252,

        NEW_OPEN_POSITION_TOKEN = 253,

        DELETE_OPEN_POSITION_TOKEN = 254,

        UPDATE_OPEN_POSITION_TOKEN = 255,

        CLOSE_OPEN_POSITION_TOKEN = 256,

        DELETE_POS_LIQ_TOKEN = 257,

        NEW_PENDING_ORDER_TOKEN = 259,

        DELETE_PENDING_ORDER_TOKEN = 260,

        STOP_FEED_TOKEN = 261,

        SET_OFFSETS_TOKEN = 262,

        SET_FEEDS_OPTIONS_TOKEN = 277,

        ADD_FEED_TOKEN = 278,

        DELETE_FEED_TOKEN = 279,

        UPDATE_FEED_TOKEN = 280,

        GET_FEEDS_TOKEN = 281,

        ACTIVE_FEED_TOKEN = 282,

        GET_FEEDS_OPTIONS_TOKEN = 283,


        /// <summary>
        /// The 265–269 run is declared after the 277–283 run, so sorting members by value reorders
        /// them.
        /// </summary>
        CLIENT_PARAMETERS_TOKEN = 265,

        NEW_MAIL_TOKEN = 266,

        MAIL_DELETED_TOKEN = 267,

        TRANS_LOG_TOKEN = 268,

        NEW_SERVER_TICK_TOKEN = 269,

        DEALER_DELETED_TOKEN = 272,

        DEALER_ADDED_TOKEN = 273,

        DEALER_UPDATED_TOKEN = 274,

        NEW_HIGH_LOW_TOKEN = 276,

        LIMIT_ORDER_UPDATED_TOKEN = 284,

        SLTP_ORDER_UPDATED_TOKEN = 285,

        POSITIONS_CLOSED_BY_HEDGE_TOKEN = 286,

        SEND_TO_CHAT_TOKEN = 287,

        GET_UNITS_TOKEN = 290,

        NEW_UNIT_TOKEN = 291,

        DELETE_UNIT_TOKEN = 292,

        UPDATE_UNIT_TOKEN = 293,

        GET_GENERAL_CLIENT_PARAM_TOKEN = 294,

        GET_NEWS_HEADLINES_TOKEN = 298,

        NEWS_TOKEN = 299,

        GET_NEWS_BODY_TOKEN = 300,

        GET_VTL_CODES_TOKEN = 301,

        GET_VTL_GROUPS_TOKEN = 302,

        CHANGE_POS_COLUMN_TOKEN = 303,

        CHANGE_SUMMARIES_ONE_VAL_TOKEN = 304,

        CLIENT_ONE_PARAMETER_TOKEN = 305,

        GET_VARIABLES_TOKEN = 306,

        NEW_SYMBOL_TOKEN = 308,

        TRANSFER_SYMBOL_TOKEN = 309,

        DELETE_SYMBOL_TOKEN = 310,

        BROADCAST_SMS_TOKEN = 311,

        SWITCH_ORDER_TOKEN = 312,

        GET_CLIENTS_TOKEN = 313,

        GET_ACCOUNTS2_TOKEN = 314,

        ACCEPT_TERMS_TOKEN = 315,

        HIDE_ACCOUNT_HISTORY_TOKEN = 316,

        MW_DATA_TOKEN = 317,

        FREEZE_POSITION_TOKEN = 318,

        UPDATE_WEB_ACCOUNT_TOKEN = 319,

        UPDATE_WEB_CLIENT_TOKEN = 320,

        UPDATE_WEB_GROUP_TOKEN = 321,

        UPDATE_WEB_OFFICE_TOKEN = 322,

        GET_DELIVERY_ORDERS_TOKEN = 323,

        NEW_CLIENT_CREATED_TOKEN = 324,

        NEW_WEB_ACCOUNT_TOKEN = 325,

        NEW_WEB_CLIENT_TOKEN = 326,

        NEW_WEB_GROUP_TOKEN = 327,

        NEW_WEB_OFFICE_TOKEN = 328,

        BROADCAST_WEB_MSG_TOKEN = 329,

        UPDATE_POSITION_WEB_TOKEN = 330,

        ACCEPT_WEB_ORDER_TOKEN = 331,

        ACCEPT_LIMIT_WEB_TOKEN = 332,

        ACCEPT_SLTP_WEB_TOKEN = 333,

        REJECT_WEB_ORDER_TOKEN = 334,

        CHANGE_WEB_ORDER_TOKEN = 335,

        CHANGE_CLIENT_PARAM_WEB_TOKEN = 338,

        CHANGE_SYMBOL_SETTINGS_WEB_TOKEN = 339,

        TRANSFER_CLIENT_WEB_TOKEN = 340,

        NEW_WEB_ALERT_TOKEN = 341,

        UPDATE_WEB_ALERT_TOKEN = 342,

        DELETE_WEB_ALERT_TOKEN = 343,

        ALERT_HIT_TOKEN = 344,

        NEW_PUSH_NOTIFICATION_TOKEN = 345,

        ONLINE_PAYMENT_TRANS_TOKEN = 350,

        GET_CHART_DATA_TOKEN = 351,
        /// <summary>
        /// 998 and 997 are the two largest values and are declared in descending order, well above
        /// every other member.
        /// </summary>
        GET_ACCOUNT_ANALYTICS_HISTORY_TOKEN = 998,
        REFRESH_IS_USED_TOKEN = 997,
        /// <summary>
        /// From here the values run 359, 360, 364, 368, 367, 370, 369, 355, 352, 353, 357, 358,
        /// 354, 365, 366: not in numeric order, yet none repeats an earlier value.
        /// </summary>
        GET_ALL_DELIVERY_ITEM = 359,
        GET_SYM_DEL_ITEM = 360,

        SENT_DELIVERY_TOKEN = 364,
        GET_FIXED_ORDER = 368,
        NEW_FIXED_ORDER_TOKEN = 367,

        DELETE_DELIVERY_ORDER_TOKEN = 370,
        NEW_FIXED_TOKEN = 369,
        GET_ALL_PROVIDER = 355,

        ADD_PROVIDER_TOKEN = 352,

        DELETE_PROVIDER_TOKEN = 353,

        UPDATE_DELIVERY_TOKEN = 357,

        DELETE_DELIVERY_TOKEN = 358,
        UPDATE_PROVIDER_TOKEN = 354,
        /// <summary>
        /// 365 and 366 fill the slots between 364 and 367, so every number from 364 to 370 has
        /// exactly one name.
        /// </summary>
        SEND_OTP = 365,
        SUBMIT_OTP_TOKEN = 366,



    }

}
