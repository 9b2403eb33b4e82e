//定义了信息表示形式的“信封”或者“包裹”
public class Telegram
{
    //计划时间
    public float dispatchTime = -1;
    /// <summary>
    /// An optional payload, which stays null unless the three-argument constructor supplies one.
    /// </summary>
    public object extraInfo = null;

    //信息类型
    public MessageTypes message;

    /// <summary>
    /// Builds an empty telegram: NULL message type and a dispatch time of -1.
    /// </summary>
    public Telegram()
    {
        message = MessageTypes.NULL;
        dispatchTime = -1;
    }

    public Telegram(MessageTypes msg, float time)
    {
        message = msg;
        dispatchTime = time;
    }

    public Telegram(MessageTypes msg, float time, object extraInfo)
    {
        this.message = msg;
        this.dispatchTime = time;
        this.extraInfo = extraInfo;
    }
}
