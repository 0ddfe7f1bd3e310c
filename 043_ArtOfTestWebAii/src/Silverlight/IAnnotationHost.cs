/*
 * Exposes a read-write slot for the annotation currently active on a host.
 */
namespace ArtOfTest.WebAii.Silverlight {
    public interface IAnnotationHost {
        IAnnotation     ActiveAnnotation { get; set; }


    }
}
