namespace IxreVio
{
    /// <summary>
    /// 串口硬键盘的类型，与 key_id 比较；LoadKeyDefines 按它读键定义文件：
    /// 1 keydefines-cs3000.xml，2 keydefines-tdc3000.xml，3 keydefines-ia.xml
    /// （key_id 为 0 时读 cs3000 文件，但不按任何一种键盘处理）
    /// </summary>
    public enum INPUT_MODE
    {
        CS3000_KEY = 1,
        DELTAV_KEY = 2,
        KEYPAD_KEY = 3
    }
}
