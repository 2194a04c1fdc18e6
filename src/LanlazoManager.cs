/*
 * Turns single string messages into typed C# events. Each public handler takes a buffer, splits it
 * on the delimiter into positional fields and raises its matching event only if something has
 * subscribed. The one exception is the notification handler, which falls back to the SDK's own
 * notification display.
 */
using UnityEngine;

public class LanlazoManager : MonoBehaviour
{

    public delegate void onIncomingNotificationDlg();
    public delegate void onLanlazoClosedDlg(LanlazoSDK.LanlazoExitCodes exitCode, string details);
    public delegate void grantCreditsDlg(string data, string signature);
    public delegate void grantSkuDlg(string data, string signature);

    /// <summary>
    /// Separates the fields packed into one buffer; every handler reads at most the first two
    /// tokens and ignores any beyond.
    /// </summary>
    private const string MULTI_PARAMS_DELIMITER = ":::";

    public event onIncomingNotificationDlg onIncomingNotification;
    public event onLanlazoClosedDlg onLanlazoClosed;
    public event grantCreditsDlg grantCredits;
    public event grantSkuDlg grantSku;

    void Start()
    {
        Debug.Log("LanlazoManager started. name: " + name);
    }

    public void onIncomingNotificationMessage()
    {
        Debug.Log("LanlazoManager: onIncomingNotification callback");
        // With no subscriber, the SDK is asked to show the notification itself instead.
        if (onIncomingNotification != null)
        {
            onIncomingNotification();
        }
        else
        {
            LanlazoSDK.showNotification();
        }
    }

    public void onLanlazoClosedMessage(string buffer)
    {
        Debug.Log("LanlazoManager: onLanlazoClosed callback");

        string[] tokens = buffer.Split(new string[] { MULTI_PARAMS_DELIMITER }, System.StringSplitOptions.None);
        Debug.Log (tokens);

        // parse and cast params
        int exitCode;
        // Unparsable text leaves exitCode at 0; for example, "5:::done" yields exit code 5 and
        // details "done".
        int.TryParse(tokens[0], out exitCode);

        // dispatch events
        if (onLanlazoClosed != null)
        {
            // A buffer without the delimiter gives a single token, so tokens[1] throws
            // IndexOutOfRangeException.
            onLanlazoClosed((LanlazoSDK.LanlazoExitCodes)exitCode, tokens[1]);
        }
    }

    public void grantCreditsMessage(string buffer)
    {
        Debug.Log("LanlazoManager: grantCredits callback");

        string[] tokens = buffer.Split(new string[] { MULTI_PARAMS_DELIMITER }, System.StringSplitOptions.None);
        Debug.Log (tokens);

        // dispatch events
        if (grantCredits != null)
        {
            // StringSplitOptions.None keeps empty fields, so "abc:::" passes data "abc" and
            // signature "", unchanged.
            grantCredits(tokens[0], tokens[1]);
        }
    }

    public void grantSkuMessage(string buffer)
    {
        Debug.Log("LanlazoManager: grantSku callback");

        string[] tokens = buffer.Split(new string[] { MULTI_PARAMS_DELIMITER }, System.StringSplitOptions.None);
        Debug.Log (tokens);

        // dispatch events
        if (grantSku != null)
        {
            // Uses the same "data:::signature" layout as grantCreditsMessage.
            grantSku(tokens[0], tokens[1]);
        }
    }
}
