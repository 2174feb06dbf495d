/*
 * Declares the callback delegates for Play Games buffer encryption, received invitations and
 * turn-based match notifications.
 */
namespace GooglePlayGames.BasicApi
{
	public delegate byte[] BufferEncrypter(bool encrypt,byte[] data);
	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,bool shouldAutoAccept);
}
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(TurnBasedMatch match,bool shouldAutoLaunch);
}
