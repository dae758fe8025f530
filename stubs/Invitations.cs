// Stand-in for the game service's match invitations (Google Play Games): the start or a test delivers
// an invitation from a named player; accepting, declining and opening the inbox log what they did and
// drop the invitation.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Invitation
{
    public string inviter;
    public Texture2D picture;
}

public static class Invitations
{
    public static readonly List<Invitation> pending = new();
    public static event Action<Invitation> Received;

    public static void Deliver(string inviter, Texture2D picture = null)
    {
        var invitation = new Invitation { inviter = inviter, picture = picture };
        pending.Add(invitation);
        Debug.Log("game service: invitation from " + inviter);
        Received?.Invoke(invitation);
    }

    public static void Accept(Invitation invitation)
    {
        Debug.Log("game service: accepted the invitation from " + invitation.inviter);
        pending.Remove(invitation);
    }

    public static void Decline(Invitation invitation)
    {
        Debug.Log("game service: declined the invitation from " + invitation.inviter);
        pending.Remove(invitation);
    }

    public static void ShowInbox()
    {
        Debug.Log("game service: inbox opened with " + pending.Count + " invitations");
        pending.Clear();
    }
}
