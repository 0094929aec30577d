/*
 * Runs a social action against the given provider.
 */
using Soomla.Profile;

namespace Project.Social
{
    public interface ISocialAction
    {
        void ExecuteSocialAction(Provider provider);
    }
}
