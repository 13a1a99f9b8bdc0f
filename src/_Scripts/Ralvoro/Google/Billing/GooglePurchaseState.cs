/*
 * Lists three purchase states: purchased, canceled and refunded.
 */
using UnityEngine;

namespace Ralvoro.Google.Billing
{
    public enum GooglePurchaseState
    {
        PURCHASED,
        CANCELED,
        REFUNDED,
    }
}
