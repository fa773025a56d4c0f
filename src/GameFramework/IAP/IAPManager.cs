using System;
using UnityEngine;
using UnityEngine.Purchasing;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.GameFramework.IAP
{
    /// <summary>
    /// 内购管理器. Classes 1 to 3 are sold one by one or together; class 0 is free. A class counts
    /// as bought only while the store reports a receipt for it, or for the bundle, so nothing is
    /// known before the store has answered.
    /// </summary>
    public class IAPManager : SingletonBehaviour<IAPManager>, IStoreListener
    {
        public const string Role1ProductId = "syretia_role1";
        public const string Role2ProductId = "syretia_role2";
        public const string Role3ProductId = "syretia_role3";
        public const string RoleAllProductId = "syretia_role_all";

        /// <summary>
        /// Set by whoever waits for the store (the wait-login form); called once per answer.
        /// </summary>
        public Action OnInitSucc;
        public Action OnInitFail;

        private IStoreController _storeController;
        private bool _initializing;

        /// <summary>
        /// The callback of the purchase in progress; a store allows one at a time.
        /// </summary>
        private Action<bool> _purchaseCallback;

        public static bool Role1Enable
        {
            get { return Instance.IsBought(Role1ProductId); }
        }

        public static bool Role2Enable
        {
            get { return Instance.IsBought(Role2ProductId); }
        }

        public static bool Role3Enable
        {
            get { return Instance.IsBought(Role3ProductId); }
        }

        /// <summary>
        /// The store is asked as soon as the manager runs; the menu waits for the answer.
        /// </summary>
        private void Start()
        {
            InitializePurchasing();
        }

        #region 初始化

        public bool IsInitialized()
        {
            return _storeController != null;
        }

        /// <summary>
        /// Asks the store for the products. When it has already answered, the success is reported
        /// again at once, so a form that waits for it is not left waiting.
        /// </summary>
        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                OnInitSucc?.Invoke();
                return;
            }
            if (_initializing)
            {
                return;
            }
            _initializing = true;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(Role1ProductId, ProductType.NonConsumable);
            builder.AddProduct(Role2ProductId, ProductType.NonConsumable);
            builder.AddProduct(Role3ProductId, ProductType.NonConsumable);
            builder.AddProduct(RoleAllProductId, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _initializing = false;
            _storeController = controller;
            Debug.Log("#IAP# initialized");
            OnInitSucc?.Invoke();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _initializing = false;
            Debug.Log("#IAP# initialize failed: " + error);
            OnInitFail?.Invoke();
        }

        #endregion

        #region 购买

        /// <summary>
        /// True when all three classes are bought, one by one or as the bundle.
        /// </summary>
        public bool IsAllBuy()
        {
            return Role1Enable && Role2Enable && Role3Enable;
        }

        public void BuyRole1(Action<bool> callback)
        {
            Buy(Role1ProductId, callback);
        }

        public void BuyRole2(Action<bool> callback)
        {
            Buy(Role2ProductId, callback);
        }

        public void BuyRole3(Action<bool> callback)
        {
            Buy(Role3ProductId, callback);
        }

        public void BuyRoleAll(Action<bool> callback)
        {
            Buy(RoleAllProductId, callback);
        }

        /// <summary>
        /// Localized price of class 1 to 3, or of the bundle for 4; empty until the store has
        /// answered.
        /// </summary>
        public string GetRoleCost(int roleIndex)
        {
            Product product = GetProduct(GetProductId(roleIndex));
            return product == null ? string.Empty : product.metadata.localizedPriceString;
        }

        /// <summary>
        /// The callback gets false at once when the store is not ready, the product is unknown or
        /// another purchase is still open; otherwise it gets the store's answer.
        /// </summary>
        private void Buy(string productId, Action<bool> callback)
        {
            Product product = GetProduct(productId);
            if (product == null || !product.availableToPurchase)
            {
                Debug.Log("#IAP# can't buy now: " + productId);
                callback?.Invoke(false);
                return;
            }
            if (_purchaseCallback != null)
            {
                Debug.Log("#IAP# a purchase is in progress");
                callback?.Invoke(false);
                return;
            }
            _purchaseCallback = callback;
            _storeController.InitiatePurchase(product);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent)
        {
            Debug.Log("#IAP# purchased: " + purchaseEvent.purchasedProduct.definition.id);
            FinishPurchase(true);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log($"#IAP# purchase failed: {(product == null ? "?" : product.definition.id)} {failureReason}");
            FinishPurchase(false);
        }

        private void FinishPurchase(bool success)
        {
            // Cleared before the call, so the callback may start another purchase.
            Action<bool> callback = _purchaseCallback;
            _purchaseCallback = null;
            callback?.Invoke(success);
        }

        #endregion

        private bool IsBought(string productId)
        {
            if (!IsInitialized())
            {
                return false;
            }
            Product product = GetProduct(productId);
            Product bundle = GetProduct(RoleAllProductId);
            return product != null && product.hasReceipt || bundle != null && bundle.hasReceipt;
        }

        private Product GetProduct(string productId)
        {
            return IsInitialized() ? _storeController.products.WithID(productId) : null;
        }

        private static string GetProductId(int roleIndex)
        {
            switch (roleIndex)
            {
                case 1:
                    return Role1ProductId;
                case 2:
                    return Role2ProductId;
                case 3:
                    return Role3ProductId;
                case 4:
                    return RoleAllProductId;
                default:
                    throw new ArgumentOutOfRangeException(nameof(roleIndex));
            }
        }
    }
}
