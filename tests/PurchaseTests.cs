/*
 * Drives the remove-ads button through the host with Billing registered through CyveBex, so
 * Billing hears each billing answer before the game's PurchaseDelegate does. In the host, billing
 * reports the no-ads product as not paid. Billing notes whether the wait pop-up was up at that
 * moment, then passes on either that failure or a completion for the product the test marks as
 * paid. A Play must exist before a Billing is built, because Billing takes the scene's
 * PurchaseDelegate when it is constructed.
 */
using Purchases;
using UI;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class PurchaseTests
    {
        private const string NoAds = "io.voodoo.iap.noads";
        /// <summary>
        /// The settings fan needs 0.3 s to open before its remove-ads sub-button takes clicks.
        /// </summary>
        private static readonly string[] RemoveAds = { "click SettingsButton", "wait 0.3", "click RemoveAdsButton" };

        /// <summary>
        /// Notes whether the wait pop-up is up when billing answers; hands on a purchase the test paid.
        /// </summary>
        private sealed class Billing : IPurchaseDelegate
        {
            private readonly IPurchaseDelegate _game = Object.FindObjectOfType<PurchaseDelegate>();
            public string PaidProduct;
            public bool WaitShown;

            public Billing() { CyveBex.RegisterPurchaseDelegate(this); }

            public void OnPurchaseComplete(string productId) { _game.OnPurchaseComplete(productId); }

            public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
            {
                WaitShown = Play.Find<WaitPopUp>("WaitPopUp") != null;
                // A paid product turns the failure into a completion of that product, so the game
                // sees a success even for an id other than NoAds.
                if (PaidProduct != null) _game.OnPurchaseComplete(PaidProduct);
                else _game.OnPurchaseFailure(productId, reason);
            }
        }

        /// <summary>
        /// The coins case shows that a completion makes the player premium only when its id is
        /// NoAds. With null, the plain failure is passed on.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData(NoAds, true)]
        [InlineData("io.example.coins", false)]
        public void RemoveAdsWaitsForBillingAndOnlyAPaidNoAdsMakesThePlayerPremium(string paidProduct, bool premium)
        {
            Play play = new Play();
            Billing billing = new Billing { PaidProduct = paidProduct };
            string output = play.Do(RemoveAds);

            Assert.Contains("Billing: " + NoAds + " not paid", output);
            Assert.True(billing.WaitShown);
            Assert.Null(Play.Find<WaitPopUp>("WaitPopUp"));
            Assert.Equal(premium, CyveBex.IsPremium());
            Assert.Equal(premium, Play.Find<RemoveAdsPurchase>("RemoveAdsButton") == null);
            Assert.Equal(premium, output.Contains("Unlocking skin : Skin(Player:Diamond)"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PremiumCarriesOverToTheNextStart(bool fromOlderVersion)
        {
            Play play = new Play();
            // The older-version case writes only the premium flag. The restart reads the same
            // prefs file, so that flag alone must give premium.
            if (fromOlderVersion) PlayerPrefs.SetInt("AdManager.IsPremium", 1);
            else
            {
                new Billing { PaidProduct = NoAds };
                play.Do(RemoveAds);
            }
            play = play.Restart();

            // After the restart the remove-ads button is not there at all.
            Assert.Contains("Nothing named RemoveAdsButton on screen.", play.Do(RemoveAds));
            Assert.True(CyveBex.IsPremium());
        }

        [Fact]
        public void RestoreAsksBillingWhichFindsNothing()
        {
            Play play = new Play();
            Assert.Contains("Nothing named RestoreButton on screen.", play.Do("wait 0.1", "click SettingsButton", "wait 0.3", "click RestoreButton"));

            // The button hides itself at its start, so the test presses it by its own call.
            new GameObject("RestoreButton").AddComponent<RestorePurchases>().Restore();
            // Printed still holds output written after the last Do, so the restore call's line
            // shows there.
            Assert.Contains("Billing: no purchase to restore", play.Printed);
        }
    }
}
