using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NodeCanvas.StateMachines;
using Player;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Tests
{
    /// <summary>The game started as the player starts it, and driven with the player's commands.</summary>
    internal static class Game
    {
        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        /// <summary>Starts the game on this data folder, past the store's login and the tips.</summary>
        public static Commands Boot(string folder)
        {
            Engine.Reset(folder);
            SceneTable.Register();
            SceneManager.LoadScene(SceneTable.FirstScene);
            var commands = new Commands(TextWriter.Null);
            Run(commands, "wait 2", "click Canvas/StartTips/ButtonOK");
            return commands;
        }

        public static void Run(Commands commands, params string[] lines)
        {
            foreach (string line in lines)
            {
                commands.Run(line);
            }
        }

        /// <summary>A new run with class 0, over the saved one when there is one; the board is built meanwhile.</summary>
        public static void NewRun(Commands commands, bool overwrite)
        {
            Run(commands, "click Canvas/MainMenu/ButtonNewGame", "wait 1", "tap Canvas/ChooseClass/Slot0", "wait 1", "click Canvas/ChooseClass/Go", "wait 2");
            if (overwrite)
            {
                Run(commands, "click Canvas/ConfirmOverwrite/Confirm/ButtonYes", "wait 2");
            }
            Run(commands, "wait 5");
        }

        /// <summary>Quits, with PlayerPrefs saved as on quitting, and starts the game again on this folder: Continue and the
        /// archive's slot bring the saved run back.</summary>
        public static Commands Continue(string folder)
        {
            PlayerPrefs.Save();
            Commands commands = Boot(folder);
            Run(commands, "click Canvas/MainMenu/ButtonContinue", "wait 1", "click Canvas/SelectArchive/ButtonArchive", "wait 7");
            return commands;
        }

        /// <summary>The main procedure's state, as its owner shows it ("Main: Idle", "Main: Battle/PlayerAction").</summary>
        public static string State()
        {
            return ((IDescribed) Engine.Find("MainProcedureManager").GetComponent<FSMOwner>()).Describe();
        }

        /// <summary>A new run at level 0 (the lessons turned off in Settings) with both generators from this seed, as a
        /// fresh start of the player has them, waiting on the board.</summary>
        public static Commands LevelZeroRun(string folder, int seed)
        {
            UnityEngine.Random.InitState(seed);
            ZzRandom.InitState(seed);
            Commands commands = Boot(folder);
            Run(commands, "click Canvas/MainMenu/ButtonSettings", "toggle Canvas/Settings/LearnTipsPanel/Toggle off", "key escape", "wait 1");
            NewRun(commands, false);
            return commands;
        }

        /// <summary>The battle waits for the player's move.</summary>
        public static bool PlayersTurn()
        {
            return State() == "Main: Battle/PlayerAction" &&
                   GameManagerEntry.GetManager<BattleManager>().PlayerEntity.BattlePlayerController.ActiveController;
        }

        /// <summary>The board's pieces shown (floors, their landmarks, trees, scenery), by name and place, sorted.</summary>
        public static List<string> Board()
        {
            var shown = new List<string>();
            foreach (Transform piece in Engine.Find("BoardManager").GetComponentsInChildren<Transform>())
            {
                if (piece.gameObject.activeInHierarchy && piece.name.EndsWith("(Clone)"))
                {
                    shown.Add(piece.name + piece.position);
                }
            }
            shown.Sort(System.StringComparer.Ordinal);
            return shown;
        }

        /// <summary>The text an object at a hierarchy path shows.</summary>
        public static string Text(string path)
        {
            return Engine.Find(path).GetComponent<TMP_Text>().text;
        }

        public const string Chest = "UI/TreasureUI/baoxiang/baoxiang_0/ShowItemPanel";
        public const string BuildUp = "UI/BuildUpUI/Bg";

        /// <summary>Gives the life up on the map, as a person does: the HUD's menu, then Give up; the death screen follows.</summary>
        public static void GiveUp(Commands commands)
        {
            Run(commands, "click UI/MovingUI/RightButtons/MenuButton", "wait 1", "click OptionMenu/Canvas/OptionMenu/ButtonGiveUp", "wait 6");
        }

        /// <summary>Empties the loot window after a won battle as a person does (Get all on props and coins, Abandon on
        /// equipment); the states passed until the board waits again (or done holds).</summary>
        public static List<string> TakeLoot(Commands commands, Func<bool> done = null)
        {
            return Until(commands, () =>
            {
                if (State() == "Main: Treasure")
                {
                    Run(commands, $"click {Chest}/GetAllButton/Button", "wait 1", $"click {Chest}/AbandonButton/Button", "wait 1");
                }
                return done == null ? State() == "Main: Idle" : done();
            });
        }

        public static bool Shown(string path, bool clickable = false)
        {
            GameObject go = Engine.Find(path);
            return go != null && go.activeInHierarchy && (!clickable || go.GetComponent<Button>().interactable);
        }

        /// <summary>Plays the run on until done, as a person might (at most 400 s of game time): Go on the board,
        /// Choose0 at events (Choose1 when Choose0 can't be paid), Get all or Abandon at chests, three dice and Confirm
        /// in battles, and at forks the road whose prompt holds the text road, else the first.</summary>
        public static void Play(Commands commands, Func<bool> done, string road = null)
        {
            const string hand = "BattleCanvas/UIFormBattle/PlayerController";
            const string choose = "UI/MainEventUI/Panel/ChooseContainer/Choose";
            Until(commands, () =>
            {
                // The fork's prompts, in the order the player's path "Prompt(Clone)[N]" counts them.
                var prompts = Engine.Find("SelectUIPoolYes/SelectUIYes").GetComponentsInChildren<SelectUIPrefab>()
                    .Where(prompt => prompt.gameObject.activeInHierarchy && prompt.name == "Prompt(Clone)").ToList();
                int way = prompts.FindIndex(prompt => road != null && prompt.GetComponentsInChildren<TextMeshProUGUI>().Any(text => text.text.Contains(road)));
                way = Math.Max(way, 0);
                GameObject yes = prompts.Count == 0 ? null : prompts[way].transform.Find("SelectPanel/Yes/Yes").gameObject;
                PlayerEntity fighter = GameManagerEntry.GetManager<BattleManager>().PlayerEntity;
                if (done())
                {
                    return true;
                }
                if (State() == "Main: Idle")
                {
                    commands.Run("click UI/MovingUI/RightButtons/Go");
                }
                else if (yes != null && yes.GetComponent<Button>().interactable)
                {
                    commands.Run($"click SelectUIPoolYes/SelectUIYes/Prompt(Clone)[{way + 1}]/SelectPanel/Yes/Yes");
                }
                else if (Shown(choose + "0"))
                {
                    Run(commands, Shown(choose + "0", true) ? $"click {choose}0" : $"click {choose}1", "wait 1");
                }
                else if (Shown(Chest))
                {
                    Run(commands, Shown(Chest + "/GetAllButton/Button") ? $"click {Chest}/GetAllButton/Button" : $"click {Chest}/AbandonButton/Button", "wait 1");
                }
                else if (PlayersTurn())
                {
                    Run(commands, fighter.SiteDices.Count < 3 && fighter.HandDices.Count > 0 ? $"tap {hand}/HandDiceBar/HandCard(Clone)" : $"tap {hand}/ButtonConfirm", "wait 1");
                }
                return false;
            }, 30 * 400);
        }

        /// <summary>Runs frames until done (at most a minute of game time); the states passed, in order.</summary>
        public static List<string> Until(Commands commands, Func<bool> done, int frames = 30 * 60)
        {
            var states = new List<string>();
            for (int i = 0; i < frames; i++)
            {
                string state = State();
                if (states.Count == 0 || states[states.Count - 1] != state)
                {
                    states.Add(state);
                }
                if (done())
                {
                    break;
                }
                commands.Run("frames 1");
            }
            return states;
        }
    }
}
