/*
 * Picks a shop item to suggest to the player and records its name, level, price and currency in
 * one shared SessionHandle, which callers read through Selection. Start caches the catalogue and
 * builds a band-to-items lookup and a price-ordered list, so RecommendItems and PickRandomItem
 * must not run before Start. RecommendItems either fills a fixed suggestion or searches the
 * constructor's product ranges in a chosen direction, retrying once with the mirrored direction if
 * that search fails. Each range row names a band and a level. findInCategory picks one item per
 * row, findInProductRange picks among those row winners, and prices in the second currency are
 * scaled before comparing.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class ShoppingRecommender : MonoBehaviour {
	private SortedDictionary<int, ShopItem> _allItems;
	/// <summary>
	/// Keys come from orderIdForCategoryAndLevel. A band gets an entry only when at least one item
	/// maps to it.
	/// </summary>
	private Dictionary<CategoryBand, List<ShopItem>> _itemsFromCategory;
	private SortedDictionary<int, ShopItem> _itemsSortedByPrice;
	/// <summary>
	/// Values of _itemsSortedByPrice, kept in that dictionary's ascending key order so they can be
	/// reached by index.
	/// </summary>
	private List<ShopItem> _itemsInPriceOrder;
	/// <summary>
	/// Ranges are searched in index order, and the search stops at the first range that yields a
	/// selection. Each 2D table is read row by row, with the band and the level taken from
	/// table-given columns.
	/// </summary>
	private int[][,] _allProductRanges;
	/// <summary>
	/// Shared result of every search. Each search resets and overwrites it, so a later call
	/// replaces what an earlier one found.
	/// </summary>
	private SessionHandle _selection;
	
	public ShoppingRecommender()
	{
		// Only one cell of the first table is set; its other cells keep C#'s default of zero. The
		// other three tables are filled from ValueTable blocks.
		int[][,] ranges = new int[ValueTable.GetInt(62676)][,];
		
		int[,] firstRange = new int[ValueTable.GetInt(62684), ValueTable.GetInt(62688)];
		firstRange[ValueTable.GetInt(62692), ValueTable.GetInt(62696)] = ValueTable.GetInt(62700);
		ranges[ValueTable.GetInt(62680)] = firstRange;
		
		int[,] secondRange = new int[ValueTable.GetInt(62708), ValueTable.GetInt(62712)];
		ValueTable.FillArray(secondRange, 62716);
		ranges[ValueTable.GetInt(62704)] = secondRange;
		
		int[,] thirdRange = new int[ValueTable.GetInt(62745), ValueTable.GetInt(62749)];
		ValueTable.FillArray(thirdRange, 62753);
		ranges[ValueTable.GetInt(62741)] = thirdRange;
		
		int[,] fourthRange = new int[ValueTable.GetInt(62782), ValueTable.GetInt(62786)];
		ValueTable.FillArray(fourthRange, 62790);
		ranges[ValueTable.GetInt(62778)] = fourthRange;
		
		_allProductRanges = ranges;
		_selection = new SessionHandle((SearchDirection)ValueTable.GetInt(62815));
	}
	
	public SessionHandle Selection {get {return _selection;}}
	
	private void Start()
	{
		// These lookups are built here rather than in the constructor. Any call before Start would
		// hit null collections.
		_allItems = Data.Catalog.AllShopItems;
		_itemsSortedByPrice = Data.Catalog.ShopItemsSortedByPrice;
		setupItemsFromCategoryLookup();
		setupItemsInPriceOrder();
	}
	
	public void RecommendItems()
	{
		// While this named counter is below the threshold, no search runs and the fixed token and
		// table values are used instead.
		if(PlayerController.Instance.GetNamedCounter(StringTable.GetString(4397)) < ValueTable.GetInt(62364))
		{
			_selection.Token 				= StringTable.GetString(4397);
			_selection.TimeoutMs 			= ValueTable.GetInt(62368);
			_selection.RetryCount 			= ValueTable.GetInt(62372);
			_selection.Mode					= (CoroutineTarget)ValueTable.GetInt(62376);
		}
		else
		{
			int directionValue;
			
			// A random roll chooses between two table-given directions for the first search.
			if(Localizer.RandomUtil.Range(ValueTable.GetInt(62380), ValueTable.GetInt(62384)) % ValueTable.GetInt(62388) == 0) //variable behaviour
				directionValue = ValueTable.GetInt(62392);
			else
				directionValue = ValueTable.GetInt(62396);
			
			SearchDirection direction = (SearchDirection)directionValue;
			
			_selection.Phase = direction;
			_selection.Reset();
			RecommendItems(ref _selection, direction);
			
			// The retry-limit flag marks a failed search. The direction is then mirrored as a
			// table constant minus the current value, and the search runs once more.
			if(_selection.IsAtRetryLimit())
			{
				direction = (SearchDirection)(ValueTable.GetInt(62400) - (int)direction);
				_selection.Phase = direction;
				_selection.Reset();
				RecommendItems(ref _selection, direction);
			}
		}
	}
	
	/// <summary>
	/// A fresh suggestion as its catalogue item; null when the search found none.
	/// </summary>
	public ShopItem SuggestedItem()
	{
		// Every call runs a new search, so Selection is replaced before the name lookup.
		RecommendItems();
		return Data.Catalog.GetItemByName(_selection.Token);
	}
	
	public void PickRandomItem()
	{
		// If the list is not longer than the threshold, Selection is left in this reset state.
		_selection.Reset();
		
		if(_itemsInPriceOrder.Count > ValueTable.GetInt(62404))
		{
			// The lower bound comes from the table, so the cheapest entries below that index are
			// never picked.
			int randomMiddlePriceIdx 		= Localizer.RandomUtil.Range(ValueTable.GetInt(62408), _itemsInPriceOrder.Count);
			_selection.Token 				= _itemsInPriceOrder[randomMiddlePriceIdx].Name;
			// The fields follow the same layout the search uses: name in Token, level in
			// TimeoutMs, price in RetryCount and currency in Mode.
			_selection.TimeoutMs 			= ValueTable.GetInt(62412);
			_selection.Mode					= _itemsInPriceOrder[randomMiddlePriceIdx].Currency;
			_selection.RetryCount 			= _itemsInPriceOrder[randomMiddlePriceIdx].Price;
		}
	}
	
#region Determining What To Sort

	// PRIVATE METHODS //
	
	private void RecommendItems(ref SessionHandle selection, SearchDirection direction)
	{
		bool found = ValueTable.GetInt(62416) != 0;
		
		selection.Reset();
		
		// found is true once the retry-limit flag equals a table value after a range. That stops
		// the loop at the first range that succeeded.
		for(int i = ValueTable.GetInt(62420); i < _allProductRanges.Length && !found; i += ValueTable.GetInt(62428))
		{
			findInProductRange(ref _allProductRanges[i], ref selection, direction);
			found = (selection.IsAtRetryLimit() ? 1 : 0) == ValueTable.GetInt(62424);
		}
	}
	
	/// <summary>
	/// rows is the total cell count divided by the per-row column count. The wanted comparison
	/// result depends on direction, so the winner among row picks is whichever compares that way
	/// against the current selection.
	/// </summary>
	private void findInProductRange(ref int[,] productRange, ref SessionHandle selection, SearchDirection direction)
	{
		List<SessionHandle> candidates	= new List<SessionHandle>();
		SessionHandle candidate			= new SessionHandle(direction);
		
		for(int rows = productRange.Length / ValueTable.GetInt(62432), i = ValueTable.GetInt(62436); i < rows; i += ValueTable.GetInt(62448))
		{
			findInCategory((CategoryBand)productRange[i, ValueTable.GetInt(62440)], productRange[i, ValueTable.GetInt(62444)], ref candidate, direction);
			
			if(!candidate.IsAtRetryLimit())
			{
				// A copy is stored because candidate is reset and refilled by the next
				// findInCategory call.
				candidates.Add(new SessionHandle(candidate.Token, candidate.TimeoutMs, candidate.RetryCount, candidate.Mode, candidate.Phase));
			}
		}
		
		int comparison	= ValueTable.GetInt(62452);
		int wanted;
		
		if(direction == 0)
			wanted = ValueTable.GetInt(62456);
		else
			wanted = ValueTable.GetInt(62460);
		
		// Resetting first means the first candidate is compared against an empty selection.
		selection.Reset();
		
		for(int i = ValueTable.GetInt(62464); i < candidates.Count; i += ValueTable.GetInt(62480))
		{
			comparison = comparePrice(candidates[i], selection);
			
			// A result of 0 replaces the selection only when a random roll passes, so equal
			// candidates are chosen at random.
			if(comparison == wanted
				|| comparison == 0 && Localizer.RandomUtil.Range(ValueTable.GetInt(62468), ValueTable.GetInt(62472)) % ValueTable.GetInt(62476) == 0)
			{
				selection.Token 		= candidates[i].Token;
				selection.TimeoutMs 	= candidates[i].TimeoutMs;
				selection.RetryCount 	= candidates[i].RetryCount;
				selection.Mode 			= candidates[i].Mode;
			}
		}
		
		candidate.Reset();
		candidates.Clear();
	}
	
	/// <summary>
	/// Items whose named counter already reaches the row's level are skipped. Direction 0 considers
	/// only items priced within the funds for their currency. A direction equal to a table value
	/// considers only items priced above those funds. The level is stored in TimeoutMs.
	/// </summary>
	private void findInCategory(CategoryBand band, int level, ref SessionHandle selection, SearchDirection direction)
	{
		int comparison		= ValueTable.GetInt(62484);
		
		selection.Reset();
		
		// Funds for both currencies are read once from fixed inventory slots and reused for every
		// item in the band.
		int goldAmount		= PlayerController.Instance.InventoryCounts[ValueTable.GetInt(62488)];
		int gemAmount		= PlayerController.Instance.InventoryCounts[ValueTable.GetInt(62492)];
		
		// A band with no items leaves selection reset, which findInProductRange sees as no pick
		// for that row.
		if(_itemsFromCategory.ContainsKey(band))
		{
			List<ShopItem> itemsOfCategory = _itemsFromCategory[band];
			
			for(int k = ValueTable.GetInt(62496); k < itemsOfCategory.Count; k += ValueTable.GetInt(62536))
			{
				ShopItem itemOfCategory = itemsOfCategory[k];
				
				if(PlayerController.Instance.GetNamedCounter(itemOfCategory.Name) >= level)
					continue;
				
				if(direction == 0)
				{
					int funds = itemOfCategory.Currency == 0 ? goldAmount : gemAmount;
					
					if(itemOfCategory.Price <= funds) //recommend an item we have the currency for
					{
						comparison = comparePrice(itemOfCategory, selection);
						
						if(comparison == ValueTable.GetInt(62500)
							|| comparison == 0 && Localizer.RandomUtil.Range(ValueTable.GetInt(62504), ValueTable.GetInt(62508)) % ValueTable.GetInt(62512) == 0)
						{
							selection.Token 		= itemOfCategory.Name;
							selection.TimeoutMs 	= level;
							selection.RetryCount 	= itemOfCategory.Price;
							selection.Mode 			= itemOfCategory.Currency;
						}
						
						// This skips the second block for an affordable item. An unaffordable item
						// under direction 0 still reaches the second check, and that check
						// compares direction against a table value.
						continue;
					}
				}
				
				if((int)direction == ValueTable.GetInt(62516))
				{
					int funds = itemOfCategory.Currency == 0 ? goldAmount : gemAmount;
					
					if(itemOfCategory.Price > funds)
					{
						comparison = comparePrice(itemOfCategory, selection);
						
						if(comparison == ValueTable.GetInt(62520)
							|| comparison == 0 && Localizer.RandomUtil.Range(ValueTable.GetInt(62524), ValueTable.GetInt(62528)) % ValueTable.GetInt(62532) == 0)
						{
							selection.Token 		= itemOfCategory.Name;
							selection.TimeoutMs 	= level;
							selection.RetryCount 	= itemOfCategory.Price;
							selection.Mode 			= itemOfCategory.Currency;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A Mode of 0 uses the raw price, while the other currency is multiplied by a table factor. If
	/// that factor were 10, a price of 5 would compare as 50. The three-way result values also come
	/// from the table.
	/// </summary>
	private int comparePrice(SessionHandle first, SessionHandle second)
	{
		int result		= ValueTable.GetInt(62540);
		int firstPrice	= first.Mode == 0 ? first.RetryCount : first.RetryCount * ValueTable.GetInt(62544);
		int secondPrice	= second.Mode == 0 ? second.RetryCount : second.RetryCount * ValueTable.GetInt(62548);
		
		if(firstPrice == secondPrice)
			result = ValueTable.GetInt(62552);
		else if(firstPrice > secondPrice)
			result = ValueTable.GetInt(62556);
		else
			result = ValueTable.GetInt(62560);
		
		return result;
	}
	
	/// <summary>
	/// This is the same scaling and three-way result, but comparing a catalogue item against the
	/// current selection.
	/// </summary>
	private int comparePrice(ShopItem item, SessionHandle selection)
	{
		int result			= ValueTable.GetInt(62564);
		int itemPrice		= item.Currency == 0 ? item.Price : item.Price * ValueTable.GetInt(62568);
		int selectionPrice	= selection.Mode == 0 ? selection.RetryCount : selection.RetryCount * ValueTable.GetInt(62572);
		
		if(itemPrice == selectionPrice)
			result = ValueTable.GetInt(62576);
		else if(itemPrice > selectionPrice)
			result = ValueTable.GetInt(62580);
		else
			result = ValueTable.GetInt(62584);
		
		return result;
	}
	
#endregion
	
#region Helper Methods
	
	/// <summary>
	/// Three categories split into two specific levels plus a catch-all band. A fourth category
	/// maps to one band at any level. Any other category keeps the default band.
	/// </summary>
	private CategoryBand orderIdForCategoryAndLevel(Constants.ShopItemCategory itemCategory, int itemLevel)
	{
		CategoryBand result = (CategoryBand)ValueTable.GetInt(62596);
		
		if((int)itemCategory == ValueTable.GetInt(62600))
		{
			if(itemLevel == ValueTable.GetInt(62604))
			{
				result	= (CategoryBand)ValueTable.GetInt(62608);
			}	
			else if(itemLevel == ValueTable.GetInt(62612))
			{
				result	= (CategoryBand)ValueTable.GetInt(62616);
			}
			else
			{
				result	= (CategoryBand)ValueTable.GetInt(62620);
			}
		}
		else if(itemCategory == 0)
		{
			if(itemLevel == ValueTable.GetInt(62624))
			{
				result	= (CategoryBand)ValueTable.GetInt(62628);
			}	
			else if(itemLevel == ValueTable.GetInt(62632))
			{
				result	= (CategoryBand)ValueTable.GetInt(62636);
			}
			else
			{
				result	= (CategoryBand)ValueTable.GetInt(62640);
			}
		}
		else if((int)itemCategory == ValueTable.GetInt(62644))
		{
			if(itemLevel == ValueTable.GetInt(62648))
			{
				result	= (CategoryBand)ValueTable.GetInt(62652);
			}	
			else if(itemLevel == ValueTable.GetInt(62656))
			{
				result	= (CategoryBand)ValueTable.GetInt(62660);
			}
			else
			{
				result	= (CategoryBand)ValueTable.GetInt(62664);
			}
		}
		else if((int)itemCategory == ValueTable.GetInt(62668))
		{
			result		= (CategoryBand)ValueTable.GetInt(62672);
		}
		
		return result;
	}
	
	private void setupItemsFromCategoryLookup()
	{
		_itemsFromCategory = new Dictionary<CategoryBand, List<ShopItem>>();
		CategoryBand key = (CategoryBand)ValueTable.GetInt(62588);
		
		foreach(KeyValuePair<int,ShopItem> item in _allItems)
		{
			key = orderIdForCategoryAndLevel(item.Value.Category, item.Value.Level);
			
			// Items mapped to this sentinel band stay out of the lookup, so the search can never
			// recommend them.
			if((int)key != ValueTable.GetInt(62592))
			{
				if(_itemsFromCategory.ContainsKey(key))
				{
					_itemsFromCategory[key].Add(item.Value);
				}
				else
				{
					// A band's list is created when its first item appears.
					_itemsFromCategory.Add(key, new List<ShopItem>());
					_itemsFromCategory[key].Add(item.Value);
				}
			}
		}
	}
	
	private void setupItemsInPriceOrder()
	{
		// PickRandomItem indexes this list, so its order decides which price range random picks
		// come from.
		_itemsInPriceOrder = new List<ShopItem>();
		
		foreach(KeyValuePair<int, ShopItem> item in _itemsSortedByPrice)
		{
			_itemsInPriceOrder.Add(item.Value);
		}
	}
#endregion
}
