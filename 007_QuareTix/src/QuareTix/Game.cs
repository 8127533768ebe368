using Modules.General.Abstraction;
using QuareTix.V2;
using UnityEngine;

namespace QuareTix
{
    /// <summary>
    /// The program's start and the services the dev menu reaches through it.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public static IAbTestService Ab { get; set; }

        public static GameUI UI { get; set; } = new GameUI();

        public class GameUI
        {
            public Popup GetModalWindow() => UACommonModalManager.ModalWindow;
        }
    }
}
