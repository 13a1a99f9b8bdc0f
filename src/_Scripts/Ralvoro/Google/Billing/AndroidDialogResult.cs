/*
 * Lists six results that a dialog can report back.
 */
using UnityEngine;

namespace Ralvoro.Google.Billing
{
    public enum AndroidDialogResult
    {
        YES,
        NO,
        RATED,
        REMIND,
        DECLINED,
        CLOSED
    }
}
