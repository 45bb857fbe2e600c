using UnityEngine;

/// <summary>
/// Numeric codes used as keys for the event dispatcher.
/// </summary>
public class EventCode
{
    public const ushort UnTile = 0;// 未定义的代号
    public const ushort Button_1 = 1;// 按钮代号1
    public const ushort Button_2 = 2;// 按钮代号2
    public const ushort Button_3 = 3;// 按钮代号3
    public const ushort Button_4 = 4;// 按钮代号4
    public const ushort Button_5 = 5;// 按钮代号5
    public const ushort Button_6 = 6;// 按钮代号6
    public const ushort Button_7 = 7;// 按钮代号7
    public const ushort Button_8 = 8;// 按钮代号8
    public const ushort Button_9 = 9;// 按钮代号9
    public const ushort Button_10 = 10;// 按钮代号10
    /// <summary>
    /// Error code, kept well apart from the button codes.
    /// </summary>
    public const ushort Erro = 911;// 错误代号，表征错误信息的代号
}
