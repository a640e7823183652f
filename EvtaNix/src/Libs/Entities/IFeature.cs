namespace EvtaNix.Libs.Entities
{
    /// <summary>
    /// Metadata describing a feature module.
    /// </summary>
    public interface IFeature
    {
       string FeatureName { get; set; }
       string FeatureAuthor { get; set; }
       string FeatureCopyright { get; set; }
       string FeatureVersion { get; set; }
    }
}
