/*
 * Drives an alert popup through UIMiniMenuState. Each showing state sets the title sprite, caption
 * and body from Localization keys, activates the object and requests the shared blackout with this
 * object as parent. Closing releases one blackout request and hides the object. The success body
 * text depends on the inspector-set purchaseType. Taps close the alert only in the purchased,
 * error and internet-error states, so a loading alert cannot be tapped away.
 */
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class AlertUIController : MonoBehaviour
    {
        #region static fields
        private const string strSignPurchased = "icon_correct";
        private const string strSignError = "icon_error";
        #endregion

        #region inspector setup fields
        public PurchaseIDType purchaseType;

        [SerializeField]
        private UILabel resultCaption;

        [SerializeField]
        private UILabel text;

        [SerializeField]
        private UISprite titleBackground;
        #endregion

        #region inner variables fields
        /// <summary>
        /// Starts closed. OnClick reads this to decide whether a tap may dismiss the alert.
        /// </summary>
        private UIMiniMenuState menuState = UIMiniMenuState.state_Close;
        #endregion

        #region update
        /// <summary>
        /// Each showing state adds one blackout request and only state_Close removes one. For
        /// example, Loading, then Purchased, then Close leaves one request, so the blackout stays
        /// enabled.
        /// </summary>
        public void SetAlertState( UIMiniMenuState newState )
        {
            this.menuState = newState;
            switch( menuState )
            {
                case UIMiniMenuState.state_Purchased:
                    this.titleBackground.spriteName = "alert_done";
                    this.titleBackground.enabled = true;
                    this.resultCaption.enabled = true;
                    this.resultCaption.text = Localization.Get( "purchase_success" );
                    this.SetPurchaseText();
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout( true, this.gameObject );
                    break;

                case UIMiniMenuState.state_Error:
                    this.titleBackground.spriteName = "alert_error";
                    this.titleBackground.enabled = true;
                    this.resultCaption.enabled = true;
                    this.resultCaption.text = Localization.Get( "purchase_wrong" );
                    // The error states clear the body so that text from an earlier state, such as
                    // the loading message, is not shown.
                    this.text.text = string.Empty;
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout( true, this.gameObject );
                    break;

                case UIMiniMenuState.state_Loading:
                    // Loading hides the title and caption. It is the only state here that
                    // explicitly enables the body label.
                    this.titleBackground.enabled = false;
                    this.resultCaption.enabled = false;
                    this.text.enabled = true;
                    this.text.text = Localization.Get( "loading" );
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout( true, this.gameObject );
                    break;
                    
                case UIMiniMenuState.state_InternetError:
                    this.titleBackground.spriteName = "alert_error";
                    this.titleBackground.enabled = true;
                    this.resultCaption.enabled = true;
                    this.resultCaption.text = Localization.Get( "internet_is_not_available" );
                    this.text.text = string.Empty;
                    this.gameObject.SetActive( true );
                    BlackoutController.SetEnableBlackout( true, this.gameObject );
                    break;

                case UIMiniMenuState.state_Close:
                    // Uses the overload without a parent, so the sprite stays wherever the last
                    // showing state put it.
                    BlackoutController.SetEnableBlackout( false );
                    this.gameObject.SetActive( false );
                    break;
            }
        }

        /// <summary>
        /// Picks a localization key from purchaseType. Any type not listed leaves the body empty.
        /// </summary>
        private void SetPurchaseText()
        {
            switch( this.purchaseType )
            {
                case PurchaseIDType.Pack1:
                    text.text = Localization.Get( "alert_you_just_bought_bonus_pack1" );
                    break;

                case PurchaseIDType.Pack2:
                    text.text = Localization.Get( "alert_you_just_bought_bonus_pack2" );
                    break;

                case PurchaseIDType.Pack3:
                    text.text = Localization.Get( "alert_you_just_bought_bonus_pack3" );
                    break;

                case PurchaseIDType.RemoveAds:
                    text.text = Localization.Get( "alert_remove_ads_purchased" );
                    break;

                case PurchaseIDType.AllPacks:
                    text.text = Localization.Get( "alert_all_bonuses_purchased" );
                    break;

                case PurchaseIDType.BuyItem:
                    text.text = Localization.Get( "alert_all_items_purchased" );
                    break;

                default:
                    this.text.text = string.Empty;
                    break;
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Tap handler. It does nothing in state_Loading or state_Close.
        /// </summary>
        private void OnClick()
        {
            if( this.menuState == UIMiniMenuState.state_Purchased 
                || this.menuState == UIMiniMenuState.state_Error 
                || this.menuState == UIMiniMenuState.state_InternetError )
            {
                this.SetAlertState( UIMiniMenuState.state_Close );
            }
        }
        #endregion
    }
}
