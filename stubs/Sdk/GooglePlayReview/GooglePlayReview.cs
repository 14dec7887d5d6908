// Stand-in for the Google Play In-App Review plugin (Google.Play.Review, Google.Play.Common): asking for a
// review is logged and answered without error, as a device where the review flow was shown.
using UnityEngine;

namespace Google.Play.Common
{
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        private readonly TResult m_result;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            m_result = result;
            Error = error;
        }

        public override bool keepWaiting => false;
        public TError Error { get; }
        public TResult GetResult() => m_result;
    }
}

namespace Google.Play.Review
{
    using Google.Play.Common;

    public enum ReviewErrorCode { NoError = 0 }

    public class PlayReviewInfo
    {
        public override string ToString() => "PlayReviewInfo";
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewInfo()
        {
            Debug.Log("[GooglePlayReview] RequestReviewInfo");
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        }

        public PlayAsyncOperation<object, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo info)
        {
            Debug.Log("[GooglePlayReview] LaunchReviewFlow");
            return new PlayAsyncOperation<object, ReviewErrorCode>(null, ReviewErrorCode.NoError);
        }
    }
}
