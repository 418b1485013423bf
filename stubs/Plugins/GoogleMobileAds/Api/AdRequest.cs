// Stand-in for the ad plug-in's AdRequest (Google Mobile Ads), which can't be had: the request's
// child-directed (COPPA) tag.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public bool TaggedForChildDirectedTreatment { get; private set; }

        public class Builder
        {
            private bool m_bChildDirected;

            public Builder TagForChildDirectedTreatment(bool bChildDirected)
            {
                m_bChildDirected = bChildDirected;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest { TaggedForChildDirectedTreatment = m_bChildDirected };
            }
        }
    }
}
