/// <summary>
/// The popup from which the player sends a ticket to a friend; its buttons answer as any box does.
/// </summary>
public class TicketSendPanelController : UIMCSMessageBox
{
}
