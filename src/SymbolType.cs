/*
 * Lists the kinds of symbol an entry can be.
 */
namespace Elmerio.Sal.SymbolTable
{
	public enum SymbolType
	{
		/// <summary>
		/// Values count up from zero in declaration order.
		/// </summary>
		VariableSymbol,
		ParameterSymbol,
		ParameterByRefSymbol,
		ConstantSymbol,
		WindowSymbol,
		FunctionSymbol,
		ClassSymbol,
		MenuSymbol
	}
}
