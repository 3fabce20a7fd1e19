/*
 * Registers built-in values in an interpreter Environment. The single method, initialize, binds
 * twenty-two symbols from BuiltinSymbols in a fixed order and then binds BuiltinsTable. For each
 * symbol it takes a one-element argument Compound, which is built once and then kept in a field on
 * SerializableRecord. It applies the IdSymbol function to that Compound and stores the result
 * under the symbol. It then looks the stored value up again and passes it, together with the
 * current TypeName value, to the function MUtils.the_sexecuting yields for
 * SetContextClassification. Every step reads and writes the same env, so IdSymbol, TypeName and
 * the type-constructor symbols must already be bound, because nothing here defines them.
 */
namespace Zenletia.PHPCA.Expressions {
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    
    using Zenletia.Kablok.Runtime.matcher;
    
    [System.Serializable()]
    public partial class ProgramBuilder : FileBase {
        
        /// <summary>
        /// Works strictly top to bottom. Each statement forces its result with forceAllSolutions
        /// before the next one runs, so every classification step can read the symbol its own block
        /// has just defined. The only branches are the cache checks and the only return is the
        /// final one, so a call that completes always returns 1. A repeated call rebuilds nothing
        /// already cached on SerializableRecord. It does apply the IdSymbol function and
        /// defineVariable again for every symbol and builds the whole table anew; what redefining
        /// an existing name does is up to Environment.
        /// </summary>
        public int initialize(Environment env, Globals globals) {
            // target1 is just another name for env, so the binding made through it is visible to
            // the env.lookupVariable calls that follow.
            Environment target1 = env;
            // DummyObjectClass is bound first, ahead of every other symbol this method defines.
            SymbolAtom symbol1 = BuiltinSymbols.DummyObjectClass;
            // IdSymbol is looked up again in every block instead of once for the method, so each
            // block uses whatever IdSymbol is bound to at that moment.
            Flowable idFunction1 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments1;
            // The field acts as a lazy cache. When it is null, the else branch builds the Compound
            // and stores it. When it is non-null, that same object is reused, so repeated
            // initialize calls pass an identical argument object to the IdSymbol function.
            if ((SerializableRecord.DummyObjectClassArguments != null)) arguments1 = SerializableRecord.DummyObjectClassArguments;
            else {
                // One-element Compound with DummyObjectClassName as head and Compound.nil as the
                // end of the list; every block builds this same shape from its own Name field.
                arguments1 = new Compound(SerializableRecord.DummyObjectClassName, Compound.nil);
                // Writing the new Compound back is what lets the null check take the cached path
                // next time; if the field is ever set to null again, the next call simply builds a
                // fresh Compound.
                SerializableRecord.DummyObjectClassArguments = arguments1;
            }
            // Whatever the IdSymbol function returns for the argument becomes the value of
            // DummyObjectClass; forcing all solutions here completes the definition before the
            // classification statement reads it back.
            target1.defineVariable(symbol1, idFunction1.apply(arguments1, null, globals)).forceAllSolutions();
            // This must come after the definition, since it fetches DummyObjectClass from env
            // rather than reusing the value computed above. MUtils.the_sexecuting pairs
            // SetContextClassification with that value. The function it returns is applied to a
            // one-element list holding the current TypeName binding, then forced like the
            // definition.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.DummyObjectClass)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            // Second block, same shape, for TypeFileResource; the numbered locals such as target2
            // and arguments2 are each read only inside their own block.
            Environment target2 = env;
            SymbolAtom symbol2 = BuiltinSymbols.TypeFileResource;
            Flowable idFunction2 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments2;
            // The Name field is read only when the cache is empty, so once
            // TypeFileResourceArguments holds a Compound, later changes to TypeFileResourceName
            // have no effect on what is passed.
            if ((SerializableRecord.TypeFileResourceArguments != null)) arguments2 = SerializableRecord.TypeFileResourceArguments;
            else {
                arguments2 = new Compound(SerializableRecord.TypeFileResourceName, Compound.nil);
                SerializableRecord.TypeFileResourceArguments = arguments2;
            }
            // TypeFileResource is bound only after DummyObjectClass has been both defined and
            // classified, because each earlier statement is forced before this one starts.
            target2.defineVariable(symbol2, idFunction2.apply(arguments2, null, globals)).forceAllSolutions();
            // TypeName is looked up afresh in each block, so if an earlier step rebinds TypeName,
            // this block sees the new value rather than the one the first block used.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeFileResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            // Start of the TypeMysql symbols; TypeMysqlConnectResource through
            // TypeMysqlListFieldsResource are bound in four consecutive blocks.
            Environment target3 = env;
            SymbolAtom symbol3 = BuiltinSymbols.TypeMysqlConnectResource;
            Flowable idFunction3 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments3;
            // Trace: on a first run the field is null, so arguments3 becomes a new Compound of
            // TypeMysqlConnectResourceName and nil and is saved. On a second initialize call the
            // field is non-null, the condition holds, and no new Compound is made.
            if ((SerializableRecord.TypeMysqlConnectResourceArguments != null)) arguments3 = SerializableRecord.TypeMysqlConnectResourceArguments;
            else {
                arguments3 = new Compound(SerializableRecord.TypeMysqlConnectResourceName, Compound.nil);
                SerializableRecord.TypeMysqlConnectResourceArguments = arguments3;
            }
            // The value bound to TypeMysqlConnectResource is the IdSymbol function's result for
            // the Compound, computed with the same globals every other call here receives.
            target3.defineVariable(symbol3, idFunction3.apply(arguments3, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlConnectResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            // TypeMysqlPconnectResource has its own cached argument field, so it never shares a
            // Compound with TypeMysqlConnectResource even though the two blocks are otherwise
            // alike.
            Environment target4 = env;
            SymbolAtom symbol4 = BuiltinSymbols.TypeMysqlPconnectResource;
            Flowable idFunction4 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments4;
            if ((SerializableRecord.TypeMysqlPconnectResourceArguments != null)) arguments4 = SerializableRecord.TypeMysqlPconnectResourceArguments;
            else {
                arguments4 = new Compound(SerializableRecord.TypeMysqlPconnectResourceName, Compound.nil);
                SerializableRecord.TypeMysqlPconnectResourceArguments = arguments4;
            }
            // Nothing in this method catches exceptions. If this apply or define throws,
            // initialize stops: the symbols bound by earlier blocks stay in env, while this symbol
            // and every later one, and the table, remain unbound.
            target4.defineVariable(symbol4, idFunction4.apply(arguments4, null, globals)).forceAllSolutions();
            // The classification target is looked up by symbol, so it is exactly the value env now
            // holds for TypeMysqlPconnectResource.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlPconnectResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target5 = env;
            // TypeMysqlQueryResource is the third of the four TypeMysql symbols in this run.
            SymbolAtom symbol5 = BuiltinSymbols.TypeMysqlQueryResource;
            Flowable idFunction5 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments5;
            // Only null is tested: any non-null object already in TypeMysqlQueryResourceArguments
            // is passed on without further checks.
            if ((SerializableRecord.TypeMysqlQueryResourceArguments != null)) arguments5 = SerializableRecord.TypeMysqlQueryResourceArguments;
            else {
                arguments5 = new Compound(SerializableRecord.TypeMysqlQueryResourceName, Compound.nil);
                SerializableRecord.TypeMysqlQueryResourceArguments = arguments5;
            }
            // Defining and then classifying is the required order; swapping the two statements
            // would look up TypeMysqlQueryResource before this block had bound it.
            target5.defineVariable(symbol5, idFunction5.apply(arguments5, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlQueryResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target6 = env;
            // Last of the first run of TypeMysql symbols; the remaining two TypeMysql symbols are
            // bound only after the TypeMssql group.
            SymbolAtom symbol6 = BuiltinSymbols.TypeMysqlListFieldsResource;
            Flowable idFunction6 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments6;
            if ((SerializableRecord.TypeMysqlListFieldsResourceArguments != null)) arguments6 = SerializableRecord.TypeMysqlListFieldsResourceArguments;
            else {
                arguments6 = new Compound(SerializableRecord.TypeMysqlListFieldsResourceName, Compound.nil);
                SerializableRecord.TypeMysqlListFieldsResourceArguments = arguments6;
            }
            // target6 is the same object as env, so the env.lookupVariable in the next statement
            // finds this binding.
            target6.defineVariable(symbol6, idFunction6.apply(arguments6, null, globals)).forceAllSolutions();
            // The list given to the classification function has exactly one element, the TypeName
            // value, closed by Compound.nil.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlListFieldsResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target7 = env;
            // TypeOpendirResource is the only symbol bound between the first TypeMysql run and the
            // TypeMssql group.
            SymbolAtom symbol7 = BuiltinSymbols.TypeOpendirResource;
            Flowable idFunction7 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments7;
            // As in every block, the cached argument and the Name it is built from are two
            // separate fields on SerializableRecord, named after the symbol with Arguments and
            // Name suffixes.
            if ((SerializableRecord.TypeOpendirResourceArguments != null)) arguments7 = SerializableRecord.TypeOpendirResourceArguments;
            else {
                arguments7 = new Compound(SerializableRecord.TypeOpendirResourceName, Compound.nil);
                SerializableRecord.TypeOpendirResourceArguments = arguments7;
            }
            // forceAllSolutions is called on the value defineVariable returns, so the binding is
            // carried out here rather than left to whoever consumes that value.
            target7.defineVariable(symbol7, idFunction7.apply(arguments7, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOpendirResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target8 = env;
            // First of five consecutive TypeMssql symbols, ending with TypeMssqlBindResource.
            SymbolAtom symbol8 = BuiltinSymbols.TypeMssqlInitResource;
            Flowable idFunction8 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments8;
            if ((SerializableRecord.TypeMssqlInitResourceArguments != null)) arguments8 = SerializableRecord.TypeMssqlInitResourceArguments;
            else {
                // The Compound built here is kept in the field, so a change to how it is built
                // takes effect only on runs where TypeMssqlInitResourceArguments starts out null.
                arguments8 = new Compound(SerializableRecord.TypeMssqlInitResourceName, Compound.nil);
                SerializableRecord.TypeMssqlInitResourceArguments = arguments8;
            }
            target8.defineVariable(symbol8, idFunction8.apply(arguments8, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMssqlInitResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target9 = env;
            // When copying a block to add a symbol, four things must match: the symbol here, the
            // symbol looked up in the classification statement, and the Arguments and Name fields.
            // This block uses TypeMssqlConnectResource in each place.
            SymbolAtom symbol9 = BuiltinSymbols.TypeMssqlConnectResource;
            Flowable idFunction9 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments9;
            if ((SerializableRecord.TypeMssqlConnectResourceArguments != null)) arguments9 = SerializableRecord.TypeMssqlConnectResourceArguments;
            else {
                arguments9 = new Compound(SerializableRecord.TypeMssqlConnectResourceName, Compound.nil);
                SerializableRecord.TypeMssqlConnectResourceArguments = arguments9;
            }
            // The value returned by defineVariable is forced and then dropped; nothing in this
            // method keeps it.
            target9.defineVariable(symbol9, idFunction9.apply(arguments9, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMssqlConnectResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target10 = env;
            // TypeMssqlPconnectResource follows TypeMssqlConnectResource directly.
            SymbolAtom symbol10 = BuiltinSymbols.TypeMssqlPconnectResource;
            Flowable idFunction10 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments10;
            if ((SerializableRecord.TypeMssqlPconnectResourceArguments != null)) arguments10 = SerializableRecord.TypeMssqlPconnectResourceArguments;
            else {
                arguments10 = new Compound(SerializableRecord.TypeMssqlPconnectResourceName, Compound.nil);
                SerializableRecord.TypeMssqlPconnectResourceArguments = arguments10;
            }
            // The same globals object goes to every apply call in this method, so all twenty-two
            // definitions and the table are evaluated against one shared globals.
            target10.defineVariable(symbol10, idFunction10.apply(arguments10, null, globals)).forceAllSolutions();
            // The classification result is forced and discarded; this statement matters only
            // through what that forced call does.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMssqlPconnectResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target11 = env;
            // TypeMssqlQueryResource is the fourth TypeMssql symbol.
            SymbolAtom symbol11 = BuiltinSymbols.TypeMssqlQueryResource;
            Flowable idFunction11 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments11;
            // Each block null-checks only its own field, so if SerializableRecord is partly
            // filled, some blocks reuse cached Compounds while others build new ones within the
            // same call.
            if ((SerializableRecord.TypeMssqlQueryResourceArguments != null)) arguments11 = SerializableRecord.TypeMssqlQueryResourceArguments;
            else {
                arguments11 = new Compound(SerializableRecord.TypeMssqlQueryResourceName, Compound.nil);
                SerializableRecord.TypeMssqlQueryResourceArguments = arguments11;
            }
            target11.defineVariable(symbol11, idFunction11.apply(arguments11, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMssqlQueryResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target12 = env;
            // TypeMssqlBindResource ends the TypeMssql group.
            SymbolAtom symbol12 = BuiltinSymbols.TypeMssqlBindResource;
            Flowable idFunction12 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments12;
            if ((SerializableRecord.TypeMssqlBindResourceArguments != null)) arguments12 = SerializableRecord.TypeMssqlBindResourceArguments;
            else {
                arguments12 = new Compound(SerializableRecord.TypeMssqlBindResourceName, Compound.nil);
                SerializableRecord.TypeMssqlBindResourceArguments = arguments12;
            }
            // Every apply call in this method passes null as its second argument; only the
            // argument list and globals differ between calls.
            target12.defineVariable(symbol12, idFunction12.apply(arguments12, null, globals)).forceAllSolutions();
            // Removing this statement would leave TypeMssqlBindResource bound but never passed to
            // the SetContextClassification function, unlike every other symbol this method
            // defines.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMssqlBindResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target13 = env;
            // TypeMysqlUnbufferedQueryResource and the next symbol are bound after the TypeMssql
            // group, later than the other TypeMysql symbols.
            SymbolAtom symbol13 = BuiltinSymbols.TypeMysqlUnbufferedQueryResource;
            Flowable idFunction13 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments13;
            if ((SerializableRecord.TypeMysqlUnbufferedQueryResourceArguments != null)) arguments13 = SerializableRecord.TypeMysqlUnbufferedQueryResourceArguments;
            else {
                arguments13 = new Compound(SerializableRecord.TypeMysqlUnbufferedQueryResourceName, Compound.nil);
                SerializableRecord.TypeMysqlUnbufferedQueryResourceArguments = arguments13;
            }
            // idFunction13 holds the IdSymbol value looked up at the start of this block, so this
            // definition uses that binding even if env changed earlier in the method.
            target13.defineVariable(symbol13, idFunction13.apply(arguments13, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlUnbufferedQueryResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target14 = env;
            // TypeMysqlDbQueryResource is the last TypeMysql symbol bound.
            SymbolAtom symbol14 = BuiltinSymbols.TypeMysqlDbQueryResource;
            Flowable idFunction14 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments14;
            if ((SerializableRecord.TypeMysqlDbQueryResourceArguments != null)) arguments14 = SerializableRecord.TypeMysqlDbQueryResourceArguments;
            else {
                arguments14 = new Compound(SerializableRecord.TypeMysqlDbQueryResourceName, Compound.nil);
                SerializableRecord.TypeMysqlDbQueryResourceArguments = arguments14;
            }
            // Forced before the next statement, so the classification below always reads the value
            // produced here.
            target14.defineVariable(symbol14, idFunction14.apply(arguments14, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeMysqlDbQueryResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target15 = env;
            // First of five TypeOci symbols, bound in this order: TypeOcilogonResource,
            // TypeOcinlogonResource, TypeOciplogonResource, TypeOciparseResource,
            // TypeOcibindbynameResource.
            SymbolAtom symbol15 = BuiltinSymbols.TypeOcilogonResource;
            Flowable idFunction15 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments15;
            // The cache check comes after the IdSymbol lookup, so that lookup runs on every call
            // whether or not the argument is already cached.
            if ((SerializableRecord.TypeOcilogonResourceArguments != null)) arguments15 = SerializableRecord.TypeOcilogonResourceArguments;
            else {
                arguments15 = new Compound(SerializableRecord.TypeOcilogonResourceName, Compound.nil);
                SerializableRecord.TypeOcilogonResourceArguments = arguments15;
            }
            target15.defineVariable(symbol15, idFunction15.apply(arguments15, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOcilogonResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target16 = env;
            // TypeOcinlogonResource has its own pair of SerializableRecord fields, separate from
            // those of TypeOcilogonResource.
            SymbolAtom symbol16 = BuiltinSymbols.TypeOcinlogonResource;
            Flowable idFunction16 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments16;
            if ((SerializableRecord.TypeOcinlogonResourceArguments != null)) arguments16 = SerializableRecord.TypeOcinlogonResourceArguments;
            else {
                arguments16 = new Compound(SerializableRecord.TypeOcinlogonResourceName, Compound.nil);
                SerializableRecord.TypeOcinlogonResourceArguments = arguments16;
            }
            // Bound through target16, the same env the earlier blocks wrote to, so all symbols end
            // up in one environment.
            target16.defineVariable(symbol16, idFunction16.apply(arguments16, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOcinlogonResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target17 = env;
            // TypeOciplogonResource is the third TypeOci symbol.
            SymbolAtom symbol17 = BuiltinSymbols.TypeOciplogonResource;
            Flowable idFunction17 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments17;
            if ((SerializableRecord.TypeOciplogonResourceArguments != null)) arguments17 = SerializableRecord.TypeOciplogonResourceArguments;
            else {
                arguments17 = new Compound(SerializableRecord.TypeOciplogonResourceName, Compound.nil);
                SerializableRecord.TypeOciplogonResourceArguments = arguments17;
            }
            target17.defineVariable(symbol17, idFunction17.apply(arguments17, null, globals)).forceAllSolutions();
            // If the SetContextClassification function defines or rebinds anything in env, the
            // later blocks see those changes, since every later step reads env afresh.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOciplogonResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target18 = env;
            // TypeOciparseResource is the fourth TypeOci symbol.
            SymbolAtom symbol18 = BuiltinSymbols.TypeOciparseResource;
            Flowable idFunction18 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments18;
            // Both branches assign arguments18, so it is always set before it reaches the IdSymbol
            // function.
            if ((SerializableRecord.TypeOciparseResourceArguments != null)) arguments18 = SerializableRecord.TypeOciparseResourceArguments;
            else {
                arguments18 = new Compound(SerializableRecord.TypeOciparseResourceName, Compound.nil);
                SerializableRecord.TypeOciparseResourceArguments = arguments18;
            }
            target18.defineVariable(symbol18, idFunction18.apply(arguments18, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOciparseResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target19 = env;
            // TypeOcibindbynameResource closes the TypeOci group.
            SymbolAtom symbol19 = BuiltinSymbols.TypeOcibindbynameResource;
            Flowable idFunction19 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments19;
            if ((SerializableRecord.TypeOcibindbynameResourceArguments != null)) arguments19 = SerializableRecord.TypeOcibindbynameResourceArguments;
            else {
                arguments19 = new Compound(SerializableRecord.TypeOcibindbynameResourceName, Compound.nil);
                SerializableRecord.TypeOcibindbynameResourceArguments = arguments19;
            }
            target19.defineVariable(symbol19, idFunction19.apply(arguments19, null, globals)).forceAllSolutions();
            // The TypeName value is the first element of the list and Compound.nil the rest,
            // giving the classification function a single argument.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOcibindbynameResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target20 = env;
            // TypeOdbcConnectResource and TypeOdbcPrepareResource are the two TypeOdbc symbols,
            // bound back to back.
            SymbolAtom symbol20 = BuiltinSymbols.TypeOdbcConnectResource;
            Flowable idFunction20 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments20;
            if ((SerializableRecord.TypeOdbcConnectResourceArguments != null)) arguments20 = SerializableRecord.TypeOdbcConnectResourceArguments;
            else {
                arguments20 = new Compound(SerializableRecord.TypeOdbcConnectResourceName, Compound.nil);
                SerializableRecord.TypeOdbcConnectResourceArguments = arguments20;
            }
            target20.defineVariable(symbol20, idFunction20.apply(arguments20, null, globals)).forceAllSolutions();
            // Each symbol is classified before the next symbol is defined, so no later block runs
            // while an earlier symbol is defined but not yet classified.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOdbcConnectResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target21 = env;
            // TypeOdbcPrepareResource follows TypeOdbcConnectResource directly.
            SymbolAtom symbol21 = BuiltinSymbols.TypeOdbcPrepareResource;
            Flowable idFunction21 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments21;
            if ((SerializableRecord.TypeOdbcPrepareResourceArguments != null)) arguments21 = SerializableRecord.TypeOdbcPrepareResourceArguments;
            else {
                arguments21 = new Compound(SerializableRecord.TypeOdbcPrepareResourceName, Compound.nil);
                SerializableRecord.TypeOdbcPrepareResourceArguments = arguments21;
            }
            // As in the other blocks, the IdSymbol result, not the Compound passed to it, is what
            // defineVariable stores.
            target21.defineVariable(symbol21, idFunction21.apply(arguments21, null, globals)).forceAllSolutions();
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeOdbcPrepareResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            Environment target22 = env;
            // TypeXmlParserCreateResource is the last symbol bound before the table; once this
            // block completes, all twenty-two symbols have been defined and classified.
            SymbolAtom symbol22 = BuiltinSymbols.TypeXmlParserCreateResource;
            Flowable idFunction22 = env.lookupVariable(BuiltinSymbols.IdSymbol);
            Compound arguments22;
            if ((SerializableRecord.TypeXmlParserCreateResourceArguments != null)) arguments22 = SerializableRecord.TypeXmlParserCreateResourceArguments;
            else {
                arguments22 = new Compound(SerializableRecord.TypeXmlParserCreateResourceName, Compound.nil);
                SerializableRecord.TypeXmlParserCreateResourceArguments = arguments22;
            }
            target22.defineVariable(symbol22, idFunction22.apply(arguments22, null, globals)).forceAllSolutions();
            // Forced before the table statement starts, so every classification is finished before
            // HashTableSymbol or any type-constructor function is called.
            MUtils.the_sexecuting(BuiltinSymbols.SetContextClassification, env.lookupVariable(BuiltinSymbols.TypeXmlParserCreateResource)).apply(env.lookupVariable(BuiltinSymbols.TypeName).crossCons(Compound.nil), null, globals).forceAllSolutions();
            
            // Binds BuiltinsTable to the HashTableSymbol function applied to one list: fifty
            // ListStarSymbol entries, then BuildProgram11's result where Compound.nil would end
            // it. Each entry has three parts: a BuiltinName field, a value from StringSymbol,
            // IntegerSymbol, ObjectSymbol, ArraySymbol, BooleanSymbol or VoidSymbol called with
            // Compound.nil, and a VectorSymbol of such values. In entries eleven and forty-eight,
            // one vector item is instead a nested ListStarSymbol call. Example: entry one is
            // ListStar(BuiltinName1, String(), Vector(String(), String(), Integer())). C#
            // evaluates left to right, so entries are built in order and BuildProgram11 runs after
            // the fiftieth.
            env.defineVariable(BuiltinSymbols.BuiltinsTable, env.lookupVariable(BuiltinSymbols.HashTableSymbol).apply(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName1.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName2.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName3.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName4.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName5.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName6.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName7.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName8.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName9.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName10.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName11.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
                            env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                            env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                            null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName12.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName13.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName14.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName15.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName16.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName17.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName18.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName19.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName20.crossCons(
                    env.lookupVariable(BuiltinSymbols.ArraySymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName21.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName22.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName23.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName24.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName25.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName26.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName27.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName28.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName29.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName30.crossCons(
                    env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName31.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName32.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName33.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName34.crossCons(
                    env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName35.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName36.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName37.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName38.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName39.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName40.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName41.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName42.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName43.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName44.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName45.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName46.crossCons(
                    env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName47.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName48.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(
                            env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                            env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil)),
                            null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.StringSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName49.crossCons(
                    env.lookupVariable(BuiltinSymbols.BooleanSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.ObjectSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(
                env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(SerializableRecord.BuiltinName50.crossCons(
                    env.lookupVariable(BuiltinSymbols.VoidSymbol).apply(Compound.nil, null, globals).crossCons(
                    env.lookupVariable(BuiltinSymbols.VectorSymbol).apply(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(
                        env.lookupVariable(BuiltinSymbols.IntegerSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil))))),
                        null, globals).crossCons(Compound.nil))), null, globals).crossCons(BuildProgram11(env, globals))
                ))))))))))
                ))))))))))
                ))))))))))
                ))))))))))
                )))))))))
                , null, globals)).forceAllSolutions();
            // Reached only when the table binding has been forced without an exception; 1 is the
            // only value this method returns.
            return 1;
        }
    }
}
