using System.Linq;
using Player;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;
using Stubs;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The shop's jobs, reached on the board as a person reaches it and driven with the player's commands.</summary>
    public class ShopTests
    {
        private const string Shop = "UI/ShopUI/Panel";

        /// <summary>Seed 1's run played until the shop opens (about 140 s of game time), taking at forks the road whose
        /// prompt tells of a shrine (the shop's road, Utils.ShopBranch).</summary>
        private static Commands ToTheShop(int money = 0)
        {
            Commands commands = Game.LevelZeroRun(Game.NewFolder(), 1);
            var player = GameDef.Get.Player;
            Game.Play(commands, () =>
            {
                if (money > 0 && Game.State() == "Main: ShowCellInfo" && BoardManager.GetCurrentNode().nodeEvent.otherParams.Contains(1600f))
                {
                    // Setup: the coins to buy with, given as the game's code gives them, before the shop opens.
                    player.Money = money;
                }
                return Game.Shown(Shop);
            }, "神祠");
            commands.Run("wait 2");
            Assert.True(Game.Shown(Shop), Game.State());
            Assert.Equal("Main: CellEvent", Game.State());
            return commands;
        }

        [Fact]
        public void TheShopSellsPropsEquipmentAndABlessingForTheirPricesAndLeaveGoesBackToTheBoard()
        {
            Commands commands = ToTheShop(200);
            var player = GameDef.Get.Player;
            const string prop = Shop + "/PropContainer/Bg/PropGridContainer/ItemSlot1";
            int price = int.Parse(Game.Text(prop + "/Coin/TextMeshPro Text"));
            Game.Run(commands, $"click {prop}/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Get/Button", "wait 2");
            Assert.Equal(200 - price, player.Money);
            Assert.Contains("Item : Image(sprite \"Item1000\")", Commands.Dump("UI/PackUI/Pack/PackListUI/PackList/ItemSlot6"));

            const string equip = Shop + "/EquipContainer/Bg/EquipGridContainer/ItemSlot0";
            int money = player.Money;
            price = int.Parse(Game.Text(equip + "/Coin/TextMeshPro Text"));
            string icon = Engine.Find(equip + "/Item").GetComponent<UnityEngine.UI.Image>().sprite.name;
            Game.Run(commands, $"click {equip}/Item", "wait 1", "click UI/ItemTip/ButtonGroup/Get/Button", "wait 2");
            Assert.Equal(money - price, player.Money);
            Assert.Contains($"Item : Image(sprite \"{icon}\")", Commands.Dump("UI/EquipBar"));

            // The blessing: asked first, then its price paid and one of three rewards taken.
            money = player.Money;
            Game.Run(commands, $"click {Shop}/RewardContainer/Bg/Button", "wait 1", "click UI/SelectPanel/Buttons/Yes", "wait 2");
            Assert.Equal(money - 20, player.Money);
            var role = GameManagerEntry.GetManager<RensaNix.SyreTia.GameFramework.Christina.ChristinaManager>().PlayerRole.RoleState;
            int rewards = role.RewardEntities.Count;
            Game.Run(commands, "tap UI/RewardMapUI/Items/Reward0", "wait 2");
            Assert.Equal(rewards + 1, role.RewardEntities.Count);

            Game.Run(commands, $"click {Shop}/LeaveButton/Button", "wait 3");
            Game.Until(commands, () => Game.State() == "Main: Idle");
            Assert.Equal("Main: Idle", Game.State());
            Assert.Equal("", Commands.Dump("UI/ShopUI"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void InTheShopAnItemsTipSellsItForAThirdOfItsPrice()
        {
            Commands commands = ToTheShop();
            const string slot = "UI/PackUI/Pack/PackListUI/PackList/ItemSlot5";
            // The pack's last item is a 1001 (price 10) from this run's chests and events.
            Assert.Contains("Item : Image(sprite \"Item1001\")", Commands.Dump(slot));
            int money = GameDef.Get.Player.Money;
            Game.Run(commands, $"click {slot}/Item", "wait 1");
            Assert.Contains("Button : Button", Commands.Dump("UI/ItemTip/Sold"));
            Game.Run(commands, "click UI/ItemTip/Sold/Button", "wait 2");
            Assert.Equal(money + 10 / 3, GameDef.Get.Player.Money);
            Assert.DoesNotContain("Item1001", Commands.Dump("UI/PackUI/Pack/PackListUI/PackList"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AGreyedPieceOrBlessingSaysWhileLongPressedThatTheCoinsAreTooFew()
        {
            Commands commands = ToTheShop(5);
            commands.Run($"longpress {Shop}/RewardContainer/Bg/Button");
            Assert.Equal(I2.Loc.ScriptLocalization.Data_MapInScript_ShopUITip.CoinNotEnough, Game.Text("UI/ItemTip/ToolTipBg/ToolTip/Desc"));
            // A piece greyed by its price alone (the bar has room and holds no such piece) tells it too, beside its details.
            commands.Run($"longpress {Shop}/EquipContainer/Bg/EquipGridContainer/ItemSlot0/Item");
            Assert.Equal(GameManagerEntry.GetManager<ShopUIManager>().GetEquipWithCellId(0).Name, Game.Text("UI/ItemTip/ItemTipsBG/Name"));
            Assert.Equal("", Commands.Dump("UI/ItemTip"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
