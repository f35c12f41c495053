/*
 * Forty analytics event names written in upper case and numbered 0 to 39 in declared order, so
 * inserting a member renumbers the ones after it. ToString gives each name exactly as written.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum FirebaseAnalyticsEvents
    {
        ADD_PAYMENT_INFO,
        ADD_SHIPPING_INFO,
        ADD_TO_CART,
        ADD_TO_WISHLIST,
        AD_IMPRESSION,
        APP_OPEN,
        BEGIN_CHECKOUT,
        CAMPAIGN_DETAILS,
        CHECKOUT_PROGRESS,
        EARN_VIRTUAL_CURRENCY,
        ECOMMERCE_PURCHASE,
        GENERATE_LEAD,
        JOIN_GROUP,
        LEVEL_END,
        LEVEL_START,
        LEVEL_UP,
        /// <summary>
        /// Lower-casing LOGIN gives the same text as FirebaseTrackEvents.LoginEvent.Login.
        /// </summary>
        LOGIN,
        POST_SCORE,
        PRESENT_OFFER,
        PURCHASE,
        PURCHASE_REFUND,
        REFUND,
        REMOVE_FROM_CART,
        SCREEN_VIEW,
        SEARCH,
        SELECT_CONTENT,
        SELECT_ITEM,
        SELECT_PROMOTION,
        SET_CHECKOUT_OPTION,
        SHARE,
        SIGN_UP,
        SPEND_VIRTUAL_CURRENCY,
        TUTORIAL_BEGIN,
        TUTORIAL_COMPLETE,
        UNLOCK_ACHIEVEMENT,
        VIEW_CART,
        VIEW_ITEM,
        VIEW_ITEM_LIST,
        VIEW_PROMOTION,
        VIEW_SEARCH_RESULTS
    }
}
