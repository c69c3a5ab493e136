/// <summary>
/// The game's current status, shared by ReinforceManager and ReinforceUI.
/// </summary>
public class GameStatusManager
{
    public enum CurrentGameStatus
    {
        WAIT,
        STAGE_CLEAR
    }

    public static CurrentGameStatus GameStatus;
}
