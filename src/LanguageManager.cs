using UnityEngine;

/// <summary>
/// 多语言：以中文原文为键
/// </summary>
public static class LanguageManager
{
    public static SystemLanguage currentSystemLanguage
    {
        get
        {
            return Application.systemLanguage;
        }
    }

    /// <summary>
    /// No translation table ships with the game, so the Chinese text is returned as it is.
    /// </summary>
    public static string GetWordByChinese(string chinese)
    {
        return chinese;
    }
}
