/*
 * Holds one store entry's data (ItemProduct) and draws it into a single store row, linking the
 * row's buy button back to that entry's callback. UpdateItem picks the reward icon by product type
 * and writes the amount, description, fee text and product icon. It then stores the product and
 * rebinds the button, and finally chooses how the remaining-count area looks from the type.
 * UpdateLeftCount can be called later to refresh only the count. It shows the blocking mask when
 * the count reaches zero.
 */
using System;
using System.Globalization;
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Code.Views.PurchaseGemWindow
{
    public class ItemProduct
    {
        public StoreProductType Type;
        public string Description;
        public string UIDescription;
        public int GemNum;
        public int Fee;
        public string Icon;
        public int LeftCount;
        public int ProductId;
        /// <summary>
        /// Invoked with this product when the row's button is clicked; when it is null a click does
        /// nothing.
        /// </summary>
        public Action<ItemProduct> OnPurchaseAction;
    }
    public class ItemProductController : MonoBehaviour
    {
        public Text GainItemNum;
        public Text Fee;
        public Text UIDescription;
        public Button PurchaseButton;
        public Image Icon;
        public Image GainItemIcon;
        public Image FeeIcon;
        public GameObject LeftCountObject;
        public Text LeftCount;
        public GameObject Mask;

        private ItemProduct _product;
        public ItemProduct Product { get { return _product; } }

        public void UpdateItem(ItemProduct product)
        {
            if (product.Type == StoreProductType.Gem)
            {
                GainItemNum.text = "x " + product.GemNum.ToString();
                GainItemIcon.sprite = Resources.Load<Image>("UI/PurchaseGem/icon_gem").sprite;
            }
            else
            {
                GainItemNum.text = "x " + product.GemNum.ToString();
                GainItemIcon.sprite = Resources.Load<Image>("UI/PurchaseGem/icon_coin").sprite;
            }

            // Turns the two-character sequence backslash-n from template text into a real line
            // break, so "A\\nB" shows on two lines.
            UIDescription.text = product.UIDescription.Replace("\\n","\n");
            FeeIcon.gameObject.SetActive(false);
            if (product.Fee == 0)
            {
                Fee.text = "免费";
            }
            else
            {
                // Formats the whole-number fee as currency in the zh-CN culture, so a fee of 6
                // shows with the yuan sign and two decimals.
                Fee.text = string.Format(new CultureInfo("zh-Cn"), "{0:C}", product.Fee);
            }

            Icon.sprite = Resources.Load<Image>("UI/PurchaseGem/" + product.Icon).sprite;
            Icon.SetNativeSize();

            // Stored before the listener is added; the lambda reads _product at click time, so a
            // later UpdateItem on the same row retargets the button.
            _product = product;


            // Clears earlier handlers so that calling UpdateItem again on a reused row does not
            // fire several purchases per click.
            PurchaseButton.onClick.RemoveAllListeners();
            PurchaseButton.onClick.AddListener(() =>
            {
                if (_product.OnPurchaseAction != null)
                {
                    _product.OnPurchaseAction(_product);
                }
            });
            // The mask is reset on every update; only UpdateLeftCount turns it back on.
            Mask.SetActive(false);

            if (product.Type == StoreProductType.Free || product.Type == StoreProductType.Daily)
            {
                UpdateLeftCount(product.LeftCount);
            }
            else if (product.Type == StoreProductType.Forever)
            {   
                LeftCount.text = "New";
                UIDescription.fontSize = 18;
            }
            else
            {
                LeftCountObject.SetActive(false);
            }
        }

        public void UpdateLeftCount(int leftCount)
        {
            LeftCount.text = leftCount.ToString();
            // This only shows the mask. A count above zero leaves the mask as it was until the
            // next UpdateItem.
            if (leftCount == 0)
            {
                Mask.SetActive(true);
            }
        }
    }
}
