// Stand-in for the Xbox LIVE score sync component (OnlineDataSyncManager). There is no network to
// sync the high scores over here: start does nothing, and stop hands straight on to its callback.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace ElementalWizard
{
    public class OnlineDataSyncManager : GameComponent
    {
        public OnlineDataSyncManager(int playerCount, Game game)
            : base(game)
        {
        }

        public void start(SignedInGamer gamer, TopScoreListContainer scores)
        {
        }

        public void stop(Action onStopped, bool wait)
        {
            onStopped();
        }
    }
}
