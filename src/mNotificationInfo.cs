/// <summary>
/// Saved notification data (MPK_NOTIFICATION_DATA). Nothing in the game fills it yet, so it holds
/// no fields.
/// </summary>
public class mNotificationInfo {
}
