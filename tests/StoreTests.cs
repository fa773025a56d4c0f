using System.IO;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.Template;
using Stubs;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void PurchaseThroughTheStoreLeavesTheClassLocked()
        {
            Engine.Reset(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            Store.Reset();
            IAPManager iap = SingletonBehaviour<IAPManager>.Instance;
            Engine.Step(2);
            Assert.True(iap.IsInitialized());

            bool? answer = null;
            iap.BuyRole1(ok => answer = ok);
            iap.BuyRoleAll(ok => { });
            Engine.Step(2);

            Assert.False(answer);
            Assert.False(IAPManager.Role1Enable);
            Assert.False(iap.IsAllBuy());
        }
    }
}
