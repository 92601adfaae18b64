/*
 * Shows a product text field and a pay button that buy the product through the platform's mobile
 * purchase call. CallFBPay runs Purchase only from inside the callback it gives
 * CallFBLoginForRead, and that call itself runs inside the callback given to CallFBLogin.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        /// <summary>
        /// GetGui binds this to the text field by reference on each GUI pass, and Purchase receives
        /// it unchanged.
        /// </summary>
        private string payProduct;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Pay - Default"))
            {
                this.CallFBPay();
            }
        }

        private void CallFBPay()
        {
            this.CallFBLogin(
                delegate
                {
                    this.CallFBLoginForRead(
                        delegate
                        {
                            FB.Mobile.Purchase(
                                this.payProduct, null);
                        });
                });
        }
    }
}
