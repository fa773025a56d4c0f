// The "Battle" scene's contents (see SceneTable.cs).
using System.Collections.Generic;
using DarkTonic.PoolBoss;
using DigitalRubyShared;
using NodeCanvas.BehaviourTrees;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Res;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Buff;
using RensaNix.SyreTia.Map.Battle.Gift;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.UI.Widget;
using Stubs;
using TMPro;
using UnityEngine;

namespace Player
{
    public static partial class SceneTable
    {
        private const string PlayerControllerPath = "BattleCanvas/UIFormBattle/PlayerController";

        /// <summary>Battles, loaded on top of Main: the battle manager with its two roles and its form, and the
        /// managers that battles use.</summary>
        private static void BuildBattle()
        {
            var battle = Add<BattleManager>("BattleManager");
            // The roles: each shows its model in its ModelHolder; the enemy's is a monster's model with decorations.
            Engine.Build("BattleRoot/PlayerEntity", typeof(PlayerEntity), typeof(BattlePlayerController));
            RoleClips(Engine.Build("BattleRoot/PlayerEntity/ModelHolder", typeof(RoleModel), typeof(Animator), typeof(AnimationEventTrigger), typeof(ClipEvents)));
            Add<BattlePlayerController>("BattleRoot/PlayerEntity").SelectUpdateDuration = 0.3f;
            Engine.Build("BattleRoot/EnemyEntity", typeof(EnemyEntity), typeof(BehaviourTreeOwner));
            RoleClips(Engine.Build("BattleRoot/EnemyEntity/ModelHolder", typeof(MonsterModel), typeof(Animator), typeof(AnimationEventTrigger), typeof(ClipEvents)));
            Engine.SetField(battle, "_playerEntity", Add<PlayerEntity>("BattleRoot/PlayerEntity"));
            Engine.SetField(battle, "_enemyEntity", Add<EnemyEntity>("BattleRoot/EnemyEntity"));
            Engine.SetField(battle, "_battleRoot", Engine.Find("BattleRoot"));
            Engine.SetField(battle, "_uiFormBattle", BuildBattleForm());

            var config = Add<BattleConfig>("BattleConfig");
            config.CardParticleColors = new List<Color> {new Color(1f, 1f, 1f), new Color(0.3f, 0.9f, 0.3f), new Color(0.3f, 0.5f, 1f), new Color(0.9f, 0.3f, 0.9f)};
            config.FuryRound = 5;
            Engine.Build("BattleTimelineManager", typeof(BattleTimelineManager));
            Engine.Build("CoroutineTaskManager", typeof(CoroutineTaskManager));
            Engine.Build("BattleAchievementManager", typeof(BattleAchievementManager));
            Engine.Build("BuffManager", typeof(BuffManager));
            Engine.Build("GiftManager", typeof(GiftManager));
            Engine.Build("BattlePropsManager", typeof(BattlePropsManager));
            Engine.Build("PoolManager", typeof(PoolManager));
            Engine.Build("ResourcesManager", typeof(ResourcesManager));
            BuildBattlePool();
        }

        /// <summary>A role model's clips: the hit of an attack, of both attacking each other (the hit, then the
        /// damage) and of a defense fire the model's AnimationEventTrigger; each clip goes back to Idle.</summary>
        private static void RoleClips(GameObject model)
        {
            model.GetComponent<ClipEvents>()
                .On("Attack", 0.5f, nameof(AnimationEventTrigger.FireFirstEvent)).Then("Attack", "Idle")
                .On("AttackEachOther", 0.4f, nameof(AnimationEventTrigger.FireFirstEvent))
                .On("AttackEachOther", 0.6f, nameof(AnimationEventTrigger.FireSecondEvent)).Then("AttackEachOther", "Idle")
                .On("Defense", 0.5f, nameof(AnimationEventTrigger.FireFirstEvent)).Then("Defense", "Idle");
        }

        /// <summary>The battle's form: the two roles' panels, the tips, and the player's controller (hand dice, the
        /// Confirm and Runaway buttons, the active ability and the battle items, each tapped).</summary>
        private static UIFormBattle BuildBattleForm()
        {
            var form = Add<UIFormBattle>("BattleCanvas/UIFormBattle");
            // The battle's camera, with its blur and colour effects: the main camera while the map's are off.
            GameObject camera = Engine.Build("BattleRoot/BattleCamera", typeof(Camera), typeof(Animator), typeof(Colorful.GaussianBlur), typeof(Colorful.HueSaturationValue), typeof(Colorful.BrightnessContrastGamma));
            camera.tag = "MainCamera";
            Engine.SetField(form, "_battleCamera", camera.GetComponent<Camera>());
            // The tips: each line a child with its text; the dice tips' first line holds two texts.
            Transform Tips(string root, int lines)
            {
                for (int i = 0; i < lines; i++)
                {
                    Add<TextMeshProUGUI>($"{root}/Line{i}/Text");
                }
                return Add<Animator>(root).transform;
            }
            string tips = "BattleCanvas/UIFormBattle/Tips";
            Engine.SetField(form, "_normalTipsRoot", Tips(tips + "/Normal", 4));
            Add<TextMeshProUGUI>(tips + "/Dice/Line0/Extra");
            Engine.SetField(form, "_diceTipsRoot", Tips(tips + "/Dice", 4));
            Engine.SetField(form, "_passiveTipsRoot", Tips(tips + "/Passive", 3));
            Engine.SetField(form, "_tipsBg", Engine.Find(tips).transform);

            Engine.SetField(form, "_uiFormPlayer", RolePanel("BattleCanvas/UIFormBattle/PlayerRole"));
            Engine.SetField(form, "_uiFormEnemy", RolePanel("BattleCanvas/UIFormBattle/EnemyRole"));

            var controller = Add<UIFormPlayerController>(PlayerControllerPath);
            Engine.SetField(form, "_uiFormPlayerController", controller);
            Engine.SetField(controller, "_buttonConfirm", HighLightButton(PlayerControllerPath + "/ButtonConfirm"));
            Engine.SetField(controller, "_buttonRunaway", HighLightButton(PlayerControllerPath + "/ButtonRunaway"));
            var ability = Engine.Build(PlayerControllerPath + "/ActiveAbility", typeof(UIActiveAbilityButton), typeof(MeshRenderer), typeof(LongPressGestureRecognizerComponentScript))
                .GetComponent<UIActiveAbilityButton>();
            Add<SpriteRenderer>(PlayerControllerPath + "/ActiveAbility/Icon");
            OnTapOf(ability.gameObject, ability.OnTap);
            Engine.SetField(controller, "_activeAbilityButtons", new List<UIActiveAbilityButton> {ability});
            Engine.SetField(form.UIFormPlayer, "_uiActiveAbilityButton", ability);
            var items = new List<UIBattleInteractiveItem>();
            for (int i = 0; i < 2; i++)
            {
                var item = Engine.Build($"{PlayerControllerPath}/BattleItems/Item{i}", typeof(UIBattleInteractiveItem), typeof(Animator), typeof(LongPressGestureRecognizerComponentScript))
                    .GetComponent<UIBattleInteractiveItem>();
                item.Index = i;
                OnTapOf(item.gameObject, item.OnTap);
                items.Add(item);
            }
            Engine.SetField(controller, "_uiBattleItems", items);
            Engine.SetField(controller, "_buttonConfirmDie", Button(PlayerControllerPath + "/ConfirmDie/Button"));
            Engine.SetField(controller, "_handDiceSelectionBar", HandDiceBar(PlayerControllerPath + "/HandDiceBar", 1));
            Engine.SetField(Add<EnemyEntity>("BattleRoot/EnemyEntity"), "_uiHandDiceSelectionBar", HandDiceBar("BattleCanvas/UIFormBattle/EnemyHandDiceBar", -1));

            Engine.SetField(form, "_uiBattleIllustration", Illustration("BattleCanvas/UIFormBattle/Illustration", 2));
            Engine.SetField(form, "_uiBattleIllustration2", Illustration("BattleCanvas/UIFormBattle/Illustration2", 2));

            Engine.SetField(form, "_uiRewardPage", RewardPage("BattleCanvas/UIFormBattle/RewardPage", camera.GetComponent<Camera>()));

            var menu = Add<UIBattleMenu>("BattleCanvas/UIFormBattle/Menu");
            OnTapOf(menu.gameObject, menu.OnTap);
            return form;
        }

        /// <summary>The page of rewards to pick one from after a won battle (shown when BattleManager's debug option
        /// ShowRewards is on): three rewards, each tapped, a text and a close button; hidden until the game opens it.</summary>
        private static UIRewardPage RewardPage(string path, Camera battleCamera)
        {
            for (int i = 0; i < 3; i++)
            {
                string item = $"{path}/Reward{i}";
                Add<TextMeshProUGUI>(item + "/Text");
                Add<SpriteRenderer>(item + "/Highlight");
                Add<UnityEngine.UI.Image>(item + "/Image/Content");
                var reward = Engine.Build(item, typeof(UIRewardItem), typeof(Animator)).GetComponent<UIRewardItem>();
                reward.Index = i;
                OnTapOf(reward.gameObject, reward.OnTap);
            }
            Button(path + "/ButtonClose");
            Add<Animator>(path + "/ButtonClose");
            Add<Animator>(path + "/TextInfo");
            Add<TextMeshProUGUI>(path + "/TextInfo");
            var page = Add<UIRewardPage>(path);
            page.BattleCamera = battleCamera;
            Engine.Build(path, typeof(HiddenAfterStart));
            return page;
        }

        /// <summary>A role's panel: its six site dice (each shows its point and its tips on a long press) and its
        /// three passive ability icons (each shows its tips on a long press, and a tap switches it on or off); the
        /// rest (hp bar, attack, armor, deck, total point...) as the scene rules make it.</summary>
        private static UIFormRole RolePanel(string path)
        {
            var panel = Add<UIFormRole>(path);
            var bar = Add<UISiteDiceShowBar>(path + "/SiteDiceBar");
            for (int i = 0; i < BattleConfig.MaxSiteDiceAmount; i++)
            {
                Engine.Build($"{path}/SiteDiceBar/SiteDice{i}", typeof(Animator), typeof(UITipsSiteDice), typeof(LongPressGestureRecognizerComponentScript));
                Add<TextMeshProUGUI>($"{path}/SiteDiceBar/SiteDice{i}/Point");
            }
            Engine.SetField(bar, "_showEffectDelay", 0.2f);
            Engine.SetField(bar, "_hideEffectDelay", 0.1f);
            Engine.SetField(panel, "_uiSiteDiceShowBar", bar);
            var passives = new List<UITipsPassiveAbility>();
            for (int i = 0; i < BattleConfig.MaxActivatePassiveAbility; i++)
            {
                var passive = Engine.Build($"{path}/Passives/Passive{i}", typeof(UITipsPassiveAbility), typeof(Animator), typeof(LongPressGestureRecognizerComponentScript))
                    .GetComponent<UITipsPassiveAbility>();
                OnTapOf(passive.gameObject, passive.OnTap);
                passives.Add(passive);
            }
            Engine.SetField(panel, "_uiPassiveAbilityIcons", passives);
            // The role's speech bubble (the lessons of the first run); tapped to go on.
            var dialogue = Engine.Build(path + "/Dialogue", typeof(UITipsDialogue), typeof(Animator)).GetComponent<UITipsDialogue>();
            Add<TextMeshProUGUI>(path + "/Dialogue/Content");
            OnTapOf(dialogue.gameObject, dialogue.OnTap);
            dialogue.gameObject.SetActive(false);
            Engine.SetField(panel, "_uiTipsDialogue", dialogue);
            return panel;
        }

        /// <summary>The pictures shown before the first run's battles: a cover, then its pages, each with a button
        /// to the next; the last one's button closes them.</summary>
        private static UIBattleIllustration Illustration(string path, int pages)
        {
            var illustration = Add<UIBattleIllustration>(path);
            Button(path + "Cover/Next");
            illustration.Illustration = Engine.Build(path + "Cover", typeof(HiddenAfterStart)).transform;
            for (int i = 0; i < pages; i++)
            {
                Button($"{path}/Page{i}/Next");
            }
            return illustration;
        }

        /// <summary>A battle button: lit while pointed at, and tapped.</summary>
        private static UIHighLightButton HighLightButton(string path)
        {
            var button = Engine.Build(path, typeof(UIHighLightButton), typeof(Animator)).GetComponent<UIHighLightButton>();
            Engine.Build(path + "/HighLight");
            Add<TextMeshProUGUI>(path + "/Text");
            OnTapOf(button.gameObject, button.OnTap);
            return button;
        }

        /// <summary>A row of hand dice: the area the dice are laid out in, and where new dice come from.</summary>
        private static UIHandDiceSelectionBar HandDiceBar(string path, int direction)
        {
            var bar = Add<UIHandDiceSelectionBar>(path);
            Engine.Build(path + "/DiceRectArea");
            Engine.SetField(bar, "_direction", direction);
            Engine.SetField(bar, "_showEffectDelay", 0.2f);
            Engine.SetField(bar, "_hideEffectDelay", 0.1f);
            return bar;
        }

        /// <summary>A tap recognizer on the object whose states the scene sends to a method.</summary>
        private static void OnTapOf(GameObject go, UnityEngine.Events.UnityAction<GestureRecognizer> call)
        {
            var tap = go.GetComponent<TapGestureRecognizerComponentScript>() ?? go.AddComponent<TapGestureRecognizerComponentScript>();
            SceneWiring.AddPersistentListener(tap.GestureStateUpdated, call);
        }

        /// <summary>PoolBoss, with the prefab of a hand card: a die the player taps to toss it (the other effects
        /// are the blank prefabs PoolBoss makes by name), and its categories.</summary>
        private static void BuildBattlePool()
        {
            var pool = Add<PoolBoss>("PoolBoss");
            GameObject handCard = Engine.Build("PoolBoss/Prefabs/HandCard", typeof(UIHandDiceInfo));
            OnTapOf(handCard, handCard.GetComponent<UIHandDiceInfo>().OnTap);
            Engine.Build("PoolBoss/Prefabs/HandCard/Body", typeof(Animator), typeof(UITipsHandDice), typeof(LongPressGestureRecognizerComponentScript));
            Engine.Find("PoolBoss/Prefabs").SetActive(false);
            var item = new PoolBoss.PoolItemInstanceList {SourceTrans = handCard.transform};
            Engine.SetField(item, "CategoryName", "Entity");
            var items = new Dictionary<string, PoolBoss.PoolItemInstanceList> {{"HandCard", item}};
            Engine.SetField(pool, "_items", items);
            // The categories, as the game despawns them: hand cards are entities, and effects go by their name (active
            // abilities, dice and passive abilities, props and runes); the rest is battle.
            PoolBoss.PoolCategory Category(string name, params string[] names) => new PoolBoss.PoolCategory {CatName = name, ItemNames = new List<string>(names)};
            Engine.SetField(pool, "_categories", new List<PoolBoss.PoolCategory>
            {
                Category("Entity", "HandCard"), Category("ActiveEffect", "ActiveAbility_*"),
                Category("AbilityEffect", "DiceAbility_*", "PassiveAbility_*", "Ability_*", "DivisionTips"),
                Category("Props", "Props_*", "Rune_*", "Item*"), Category("Battle", "*"),
            });
        }

        /// <summary>An object saved shown, so that the scene's Awake calls find what is under it, and hidden until
        /// the game shows it.</summary>
        private sealed class HiddenAfterStart : MonoBehaviour
        {
            private void Start()
            {
                gameObject.SetActive(false);
            }
        }
    }
}
