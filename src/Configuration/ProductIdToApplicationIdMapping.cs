/*
 * One product id mapped to an application id, searched by ProductId in
 * PersistentApplicationData2.GetApplicationId.
 */
using System;
namespace Cyteno.Emaroo.Configuration;

[Serializable]
public class ProductIdToApplicationIdMapping
{
	public string ApplicationId { get; set; }

	public string ProductId { get; set; }
}
