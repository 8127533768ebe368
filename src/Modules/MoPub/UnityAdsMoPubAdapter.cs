/*
 * Wraps a Unity Ads game id for the MoPub layer. Unlike the other adapters, it exposes a public
 * setter, and because AdapterDictionaryInfo reads GameId at call time, a changed id shows up in
 * the next dictionary built.
 */
using System;
using System.Collections.Generic;
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    [Serializable]
    public class UnityAdsMoPubAdapter : MoPubAdapter
    {
        public string GameId
        {
            get => gameId;
            set => gameId = value;
        }
        [SerializeField] private string gameId;

        public override int RequiredMoPubInitializationDelay => 10;
        
        /// <summary>
        /// The id can be passed as null here and set later through GameId.
        /// </summary>
        public UnityAdsMoPubAdapter(string gameId)
        {
            this.gameId = gameId;
        }

        public override string GetAdapterConfigurationClassName()
        {
            return "unityads";
        }

        protected override AdModule AdapterModule => AdModule.UnityAds;

        internal override Dictionary<string, object> AdapterDictionaryInfo
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "gameId", GameId }
                };
            }
        }
    }
}
