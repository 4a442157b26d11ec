// Stand-in for the NGUI message box that the Unity engine draws: writes title and message to the console.
using System;

public static class FmNguiMsgBox
{
  public static void ShowMsgBox(string title, string message, Action onClose)
  {
    Console.WriteLine(title + ": " + message);
  }
}
