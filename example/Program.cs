/*
 * Loads SAL's built-in constants and functions into the shared symbol table, then looks up each
 * name given on the command line. For each name it prints one of three things: that the name was
 * not found, a constant with its type and resolved value, or a function with its return type,
 * runtime mapping and arguments. The exit code is 1 when no names are given, 2 when either load
 * fails and 0 otherwise.
 */
using System;

namespace Elmerio.Sal.SymbolTable.Example
{
    /// <summary>
    /// Loads SAL's built-in constants and functions and prints what the table knows of each name
    /// given on the command line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no names there is nothing to look up, so exit code 1 sets a usage error apart
            // from a load failure.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project example -- NAME...");
                return 1;
            }

            // GetSymbolTable hands back one shared instance until it is cleared, and Initialize,
            // given an expected item count, runs before either load.
            SALSymbolTable table = SALSymbolTable.GetSymbolTable();
            table.Initialize(100);
            if (!table.LoadSALConstants())
            {
                Console.Error.WriteLine("could not load the built-in constants");
                return 2;
            }
            if (!table.LoadSALFunctions())
            {
                Console.Error.WriteLine("could not load the built-in functions");
                return 2;
            }

            foreach (string name in args)
            {
                // FindItem fills item through the ref; on a miss it sets it to null.
                ISymbol item = null;
                if (!table.FindItem(name, ref item))
                {
                    Console.WriteLine("{0}: not found", name);
                }
                else if (item.SymbolType == SymbolType.ConstantSymbol)
                {
                    Console.WriteLine("{0}: constant {1} = {2}", name, item.DataType, item.GetResolvedValue(table));
                }
                else
                {
                    // Only constants and functions were loaded above, so anything that is not a
                    // constant is read as a function.
                    SALLanguageFunction fcn = (SALLanguageFunction)item;
                    Console.WriteLine("{0}: function returning {1}, {2} (WPF {3}), {4}.{5}", name, fcn.ReturnType,
                        fcn.RuntimeLibrary, fcn.WpfRuntimeLibrary, fcn.RuntimeNamespace, fcn.RuntimeFunction);
                    // LoadArgInfo fills a list that the caller creates, one FcnArgInfo per
                    // parameter in order.
                    ArgInfoList argInfo = new ArgInfoList();
                    fcn.LoadArgInfo(argInfo);
                    foreach (FcnArgInfo arg in argInfo)
                    {
                        Console.WriteLine("    {0}{1}", arg.ArgType, arg.IsByRef ? " (by reference)" : "");
                    }
                }
            }
            return 0;
        }
    }
}
