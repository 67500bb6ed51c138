// Stand-in for the word processor engine's managed HwordAppModule.Actor module (called members only; Set…/Get… values kept in memory).
namespace HwordAppModule.Actor
{
    public enum TextFlow
    {
        BT_LR = 0,
        LR_TB = 1,
        LR_TB_V = 2,
        TB_RL = 3,
        TB_RL_V = 4,
    }
}

