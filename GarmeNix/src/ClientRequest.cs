/*
 * Holds one request bound to a client session: the token obtained from a TokensEnum value, its
 * parameter strings, the session id, a shared token dictionary and an optional view model. Sent,
 * WaitingResult and Faild are plain flags that outside code reads and sets.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarmeNix.Requests;
using GarmeNix.Responses;
using System.Diagnostics;
using System.Collections.Concurrent;
using GarmeNix.ViewModels;
using GarmeNix.Views.Pages.Fragment_Pages;

namespace GarmeNix
{
    public partial class ClientRequest
    {
        /// <summary>
        /// These string constants are fixed markers, public so other code can use them when
        /// building or splitting messages.
        /// </summary>
        public const string PARAMETER_DEFAULT = "1&NS&I";
        public const string ParamSep = "G)_";
        public const string m_SROWEND = "+3!";
        public const string TKN_END = "s?<";
        public const string SID_END = "&h,";
        public const string CELL_END = "R,0";

        public const string INVALID_PARAMETER = "X$#INVALID";

        System.Collections.Concurrent.ConcurrentDictionary<String, VFXToken> TokensDictionary;
        long SessionID;
        private BaseViewModel viewModel;
        public BaseViewModel ViewModel { set { viewModel = value; } }
        public VFXToken VFXToken;
        public List<string> ParameterList;
        bool Failed;
        public bool Faild { get { return Failed; } set { Failed = value; } }
        bool m_Sent;
        public bool Sent { get { return m_Sent; } set { m_Sent = value; } }
        bool m_WaitingResult;
        public bool WaitingResult { get { return m_WaitingResult; } set { m_WaitingResult = value; } }
        public ClientSession ServerAppClient { get; set; }

        string m_Description;
        public string Description { get { return m_Description; } set { m_Description = value; } }

        /// <summary>
        /// If any step throws, the exception is only written to debug output, so the fields after
        /// the failing step keep their defaults.
        /// </summary>
        public ClientRequest(ClientSession ServerAppClient, TokensEnum Token, List<string> ParameterList, string Description, ConcurrentDictionary<String, VFXToken> TokensDictionary, long SID, BaseViewModel ViewModel = null)
        {
            try
            {
                this.ServerAppClient = ServerAppClient;
                this.ParameterList = ParameterList;
                this.VFXToken = Token.GetToken();
                this.TokensDictionary = TokensDictionary;
                this.SessionID = SID;
                this.viewModel = ViewModel;
                // Only an empty string falls back to ToEnglish(Token); a null Description fails
                // this test and is stored as null.
                if (Description != "")
                {
                    this.m_Description = Description;
                }
                else
                {
                    this.m_Description = ToEnglish(Token);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }
    }

}
