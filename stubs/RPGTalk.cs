// Stand-in for RPGTalk, an outside dialogue package that is not served here, written from this
// project's callers. NewTalk shows the lines between two marker lines through Debug.Log, then runs
// the callback; MakeChoice stands for the choice buttons and raises OnMadeChoice.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class RPGTalk : MonoBehaviour
{
    public TextAsset txtToParse;

    public event Action<string, int> OnMadeChoice;

    public void NewTalk(string lineToStart, string lineToBreak, TextAsset txt, UnityEvent callback)
    {
        var lines = txt.text.Split('\n').Select(line => line.TrimEnd('\r')).ToList();
        int start = lines.IndexOf(lineToStart), end = lines.IndexOf(lineToBreak);
        if (start < 0 || end < start)
        {
            Debug.LogWarning("RPGTalk: " + lineToStart + " to " + lineToBreak + " is not in the text");
            return;
        }
        foreach (var line in lines.Skip(start + 1).Take(end - start - 1)) Debug.Log(line);
        callback.Invoke();
    }

    public void MakeChoice(string questionId, int choiceID) => OnMadeChoice?.Invoke(questionId, choiceID);
}
