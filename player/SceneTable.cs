// The scenes' contents, which were Unity scene files: for each scene the code loads, the objects and components
// placed in it, and the few references that the code cannot find by itself. The managers come in as they compile.
using RensaNix.SyreTia.GameFramework.Res;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class SceneTable
    {
        /// <summary>The first scene in the build: the main menu.</summary>
        public const string FirstScene = "Start";

        public static void Register()
        {
            Engine.Scenes["Start"] = BuildStart;
            Engine.Scenes["Main"] = BuildMain;
            Engine.Scenes["Battle"] = BuildBattle;
        }

        private static void Camera(string name)
        {
            Engine.Build(name, typeof(Camera)).tag = "MainCamera";
        }

        /// <summary>A scene with UI has an EventSystem: the selected object and the pointer over UI.</summary>
        private static void EventSystem()
        {
            Engine.Build("EventSystem", typeof(EventSystem));
        }

        /// <summary>The main menu.</summary>
        private static void BuildStart()
        {
            Camera("Main Camera");
            EventSystem();
        }

        /// <summary>A run on the board.</summary>
        private static void BuildMain()
        {
            Camera("Main Camera");
            EventSystem();
        }

        /// <summary>Battles, loaded on top of Main.</summary>
        private static void BuildBattle()
        {
            Engine.Build("BattleRoot/ResourcesManager", typeof(ResourcesManager));
        }
    }
}
