/// <summary>
/// Eight named states; their order fixes each one's int value, with IDLE as 0.
/// </summary>
public enum MTCHAR_STATES
{
    IDLE,
    RUN,
    RUNSTRAIGHT,
    SETUP,
    DIE,
    RUNOUT,
    SWOOP,
    SWOOPUP,
};
