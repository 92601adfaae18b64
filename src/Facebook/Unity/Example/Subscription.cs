/*
 * Test menu for the platform's mobile subscription calls: list the subscribable catalog, buy a
 * subscription, list the user's subscriptions and cancel one. Each button in GetGui calls
 * CallFBLogin, whose callback calls CallFBLoginForRead with the matching Call method, so every
 * request starts only inside those two nested login callbacks. The purchase and cancel requests
 * read the two product-ID fields, which GetGui keeps bound to text inputs.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Subscription : MenuBase
    {
        /// <summary>
        /// The two IDs are edited in separate fields, so the purchase and cancel targets can
        /// differ; each is read only when its own request fires.
        /// </summary>
        private string subscriptionProductId;
        private string cancelSubscriptionProductId;

        protected override void GetGui()
        {
            this.LabelAndTextField("productId", ref this.subscriptionProductId);
            this.LabelAndTextField("cancel productId", ref this.cancelSubscriptionProductId);

            if (this.Button("Get Subscribable Catalog"))
            {
                this.CallFBLogin(
                    delegate {
                        this.CallFBLoginForRead(this.CallGetSubscribableCatalog);
                    });
            }

            if (this.Button("Purchase Subscription"))
            {
                this.CallFBLogin(
                    delegate {
                        this.CallFBLoginForRead(this.CallPurchaseSubscription);
                    });
            }

            if (this.Button("Get Subscriptions"))
            {
                this.CallFBLogin(
                    delegate {
                        this.CallFBLoginForRead(this.CallGetSubscriptions);
                    });
            }

            if (this.Button("Cancel Subscription"))
            {
                this.CallFBLogin(
                    delegate {
                        this.CallFBLoginForRead(this.CallCancelSubscription);
                    });
            }
        }

        private void CallGetSubscribableCatalog()
        {
            // The catalog result goes to HandleResult, while the other three requests send their
            // results to ProcessPayResult.
            FB.Mobile.GetSubscribableCatalog(this.HandleResult);
        }

        private void CallPurchaseSubscription()
        {
            FB.Mobile.PurchaseSubscription(
                this.subscriptionProductId,
                null,
                delegate (IPayResult result)
                {
                    this.ProcessPayResult(result);
                });
        }

        private void CallGetSubscriptions()
        {
            // No field is read here; the first argument is null.
            FB.Mobile.GetUserSubscriptions(
                null,
                delegate (IGraphResult result)
                {
                    this.ProcessPayResult(result);
                });
        }

        private void CallCancelSubscription()
        {
            FB.Mobile.CancelUserSubscription(
                this.cancelSubscriptionProductId,
                null,
                delegate (IGraphResult result)
                {
                    this.ProcessPayResult(result);
                });
        }
    }
}
