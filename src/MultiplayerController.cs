using UnityEngine;

/// <summary>
/// Connects the game service's invitations to the invitation pop-ups and answers them. Kept across
/// scene loads; a second copy destroys itself.
/// </summary>
public class MultiplayerController : MonoBehaviour
{
    public static MultiplayerController Instance { get; private set; }

    /// <summary>
    /// The invitation shown in the single pop-up, the one that Play accepts.
    /// </summary>
    Invitation invitation;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
            Invitations.Received += OnInvitationReceived;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnInvitationReceived(Invitation received)
    {
        Canvas_Invitation_Controller canvas = Canvas_Invitation_Controller.Instance;
        if (Invitations.pending.Count == 1)
        {
            invitation = received;
            canvas.Show_Canvas_invitation(true, received.inviter);
            if (received.picture)
            {
                canvas.Change_Avatar(received.picture);
            }
        }
        else
        {
            // An open pop-up is closed first, since a show call while one is open only hides.
            if (!canvas._status_run_panels)
            {
                canvas.Show_Canvas_invitation(false, string.Empty);
            }
            canvas.Show_More_invitation(true, Invitations.pending.Count);
        }
    }

    public void AcceptInvitation_Click_Play()
    {
        Invitations.Accept(invitation);
    }

    public void AcceptInvitation_Click_Cancel()
    {
        foreach (Invitation waiting in Invitations.pending.ToArray())
        {
            Invitations.Decline(waiting);
        }
    }

    public void Show_invitation()
    {
        Invitations.ShowInbox();
    }
}
