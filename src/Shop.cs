/*
 * Plain data holder for one purchasable pack: id, display name, price, count, the number of
 * dragonballs to grant, and an extra product string. ShopPayPanel fills it and passes it to
 * AnySDK. Each property reads and writes its private field without checks.
 */
using UnityEngine;
public class Shop {

    private string productID;

    private string productName;

    private float productPrice;

    private int productCount;

    private int addNumber;

    private string ext;

    public string ProductID
    {
        get { return productID; }
        set { productID = value; }
    }

    public string ProductName
    {
        get { return productName; }
        set { productName = value; }
    }

    public float ProductPrice
    {
        get { return productPrice; }
        set { productPrice = value; }
    }

    public int ProductCount
    {
        get { return productCount; }
        set { productCount = value; }
    }

    public int AddNumber
    {
        get { return addNumber; }
        set { addNumber = value; }
    }

    public string Ext
    {
        get { return ext; }
        set { ext = value; }
    }
}
