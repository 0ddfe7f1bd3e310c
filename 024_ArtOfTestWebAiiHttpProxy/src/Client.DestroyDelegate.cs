/*
 * Declares the callback type that takes the Client to be destroyed.
 */
namespace ArtOfTest.WebAii.HttpProxy
{
	internal delegate void DestroyDelegate(Client client);
}
