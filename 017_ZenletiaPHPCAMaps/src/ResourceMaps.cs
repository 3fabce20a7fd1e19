/*
 * Two ClosureAtom subclasses follow the same steps. Each matches its call arguments against the
 * `expression` pattern, extends the resulting environment with the frame that ResolveFrame
 * returns, and then evaluates a fixed expression by looking up functions by symbol and applying
 * them. The prepare closure applies %id to a one-element argument built from the string
 * "System.Data.DataTable". The parser-create closure first passes six add-support results to
 * maps-add-pre-stats, then applies %dot to the %id of the support class name and the string
 * "XmlSaxDocumentManager". The nested namespace holds the state both closures share: SymbolNames
 * holds every symbol they look up, and CachedAtoms keeps string atoms and static compound slots,
 * one of which RunPrepare fills on first use and reuses afterwards.
 */
namespace Zenletia.PHPCA.Maps
{
    using System;
    using System.CodeDom;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using System.IO;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
     
    //section dummypackage_odbc_prepare_resource
    [Serializable()]public class dummypackage_odbc_prepare_resource : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// The environment given here becomes this.env, which apply uses as the base that call
        /// arguments are matched onto, so it decides what %id and the other looked-up names resolve
        /// to.
        /// </summary>
        public dummypackage_odbc_prepare_resource(Zenletia.Kablok.Runtime.evaluator.environments.Environment env ) : base(env) {
        }

        /// <summary>
        /// Runs when the closure is called: it binds the arguments and then defers all work to
        /// RunPrepare, which returns the closure's result.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env=(Zenletia.Kablok.Runtime.evaluator.environments.Environment) null;
            // mmpat binds the args to the `expression` symbol on top of the captured environment;
            // RunPrepare reads that binding back by the same symbol, so the two must use the same
            // SymbolAtom.
            env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ExpressionSymbol, args, this.env);
            return RunPrepare(env, globals);
        }
        /// <summary>
        /// Succeeds only when ResolveFrame's stream is not KStream.theEmptyStream, in which case it
        /// returns %id applied to ("System.Data.DataTable"); otherwise it returns Compound.nil.
        /// </summary>
        public Flowable RunPrepare (Environment  env, Globals globals)
        {
            // Only the head of the value bound to `expression` is kept, so arg0 is its first
            // element and is what ResolveFrame receives as expr.
            Sexp arg0 = env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ExpressionSymbol).getHead();
            Flowable stream=null;
            Frame cframe = PairFrame.nil;
            // ResolveFrame is handed PairFrame.nil and returns it as is, so which branch runs
            // depends on whether PairFrame.nil compares unequal to KStream.theEmptyStream.
            if ((stream = this.ResolveFrame(arg0, PairFrame.nil, env, globals)) != (KStream.theEmptyStream)) {
                // The stream's head is cast to Frame and adjoined before any lookup, so %id below
                // is resolved in the environment that includes this frame.
                env = env.adjoin((Frame) stream.getHead());
#line default
#line hidden
                // %id is found by symbol at call time, not bound in advance, so whatever the
                // environment chain currently binds to %id is what gets applied.
                Flowable idFunction = env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.IdSymbol);
                Compound idArgs;
                // SupportChainCache is static and so shared by every instance and every call. The
                // first call finds it null, builds the argument and stores it, and every later
                // call reuses that same Compound object.
                if (pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.CachedAtoms.SupportChainCache != null) {
                    idArgs = pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.CachedAtoms.SupportChainCache;
                } else {
                    // A Compound with head DataTableTypeName and tail Compound.nil is the
                    // one-element argument ("System.Data.DataTable").
                    idArgs = new Compound(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.CachedAtoms.DataTableTypeName, Compound.nil);
                    pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.CachedAtoms.SupportChainCache = idArgs;
                }
                // The result of %id on that argument is returned as the closure's value; null is
                // passed for exp.
                return idFunction.apply(idArgs, null, globals);
            } else {
                stream = PairFrame.nil;
                                // In the empty-stream case no lookup happens, SupportChainCache is
                                // left untouched, and the caller gets Compound.nil.
                                return Compound.nil;
            }
        }

        /// <summary>
        /// Returns cframe exactly as given, whatever expr is; since RunPrepare passes
        /// PairFrame.nil, the frame it adjoins comes from that value.
        /// </summary>
        public Flowable ResolveFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
#line 34 "PHP/dummypackage.ss"
            return (cframe);
#line default
#line hidden
        }
    }
    //endsection dummypackage_odbc_prepare_resource

    //section dummypackage_xml_parser_create_resource
    [Serializable()]public class dummypackage_xml_parser_create_resource : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// As in the prepare closure, this environment becomes this.env, the base for argument
        /// matching and for every symbol lookup in InvokeSupportChain.
        /// </summary>
        public dummypackage_xml_parser_create_resource(Zenletia.Kablok.Runtime.evaluator.environments.Environment env ) : base(env) {
        }

        /// <summary>
        /// Binds the arguments to `expression` as the prepare closure does, then returns whatever
        /// RunCreate produces.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env=(Zenletia.Kablok.Runtime.evaluator.environments.Environment) null;
            env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ExpressionSymbol, args, this.env);
            return RunCreate(env, globals);
        }
        /// <summary>
        /// Uses the same frame check as RunPrepare; on success the extended environment goes to
        /// InvokeSupportChain, whose value is returned.
        /// </summary>
        public Flowable RunCreate (Environment  env, Globals globals)
        {
            Sexp arg0 = env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ExpressionSymbol).getHead();
            Flowable stream=null;
            Frame cframe = PairFrame.nil;
            if ((stream = this.ResolveFrame(arg0, PairFrame.nil, env, globals)) != (KStream.theEmptyStream)) {
                env = env.adjoin((Frame) stream.getHead());
#line default
#line hidden
                return InvokeSupportChain(env, globals);
            } else {
                stream = PairFrame.nil;
                                // When the stream is empty, none of the support registration in
                                // InvokeSupportChain runs and Compound.nil is returned.
                                return Compound.nil;
            }
        }
        /// <summary>
        /// The two steps must stay in this order: the maps-add-pre-stats call is forced to
        /// completion before get-support-classname is looked up and called for the result.
        /// </summary>
        public Flowable InvokeSupportChain (Environment  env, Globals globals)
        {
#line 30 "PHP/dummypackage.ss"
            // Each of the six supp-xmlsax values is crossConsed onto Compound.nil and passed to
            // add-support. The six results are then chained with crossCons in this order: document
            // manager, reflection handler, error handler, locator impl, lexical handler,
            // attributes support. maps-add-pre-stats is applied to that chain, and
            // forceAllSolutions forces the call, whose value is discarded.
            env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddPreStatsSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.DocumentManagerSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ReflectionHandlerSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.ErrorHandlerSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.LocatorImplSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.LexicalHandlerSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AddSupportSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.AttributesSupportSymbol).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)))))), null, globals).forceAllSolutions();
#line 31 "PHP/dummypackage.ss"
            // get-support-classname is called with no arguments and %id is applied to its value.
            // %dot then receives two arguments, that %id result followed by the string atom
            // "XmlSaxDocumentManager", and its value is the closure's result.
            return env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.DotSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.IdSymbol).apply(env.lookupVariable(pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.SymbolNames.GetSupportClassNameSymbol).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons((pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq.CachedAtoms.DocumentManagerTypeName).crossCons(Compound.nil)), null, globals);
#line default
#line hidden
        }

        /// <summary>
        /// Like the prepare closure's ResolveFrame, it hands back the given frame unchanged, so
        /// RunCreate's check sees PairFrame.nil.
        /// </summary>
        public Flowable ResolveFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
#line 26 "PHP/dummypackage.ss"
            return (cframe);
#line default
#line hidden
        }
    }
    //endsection dummypackage_xml_parser_create_resource

    //section compounds
    namespace pH__Sftdvf_QIQNBQT_QIQNbq_Sfmfbtf_Sftpvsdft_nmtq
    {
        using System;

        /// <summary>
        /// Each symbol is fetched once through SymbolTable.getSymbol by its printed name, when the
        /// class is first used. Both closures use them as the keys for lookupVariable and for the
        /// mmpat pattern. Being static, they are shared by all instances and are not part of any
        /// serialized object state.
        /// </summary>
        [Serializable()]
        public class SymbolNames
        {
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LocatorImplSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxlocatorimpl");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ErrorHandlerSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxerrorhandler");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReflectionHandlerSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxreflectionhandler");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStatsSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("maps-add-pre-stats");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddSupportSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add-support");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LexicalHandlerSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxlexicalhandler");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AttributesSupportSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxattributessupport");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSupportClassNameSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-support-classname");
            /// <summary>
            /// This single symbol is both the pattern that mmpat matches call arguments against and
            /// the variable read back to get arg0.
            /// </summary>
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DocumentManagerSymbol=Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("supp-xmlsaxdocumentmanager");
        }

        /// <summary>
        /// String atoms are created eagerly by the field initializers and carry .NET type or member
        /// names as plain strings. The Compound slots start null; RunPrepare fills
        /// SupportChainCache on first use.
        /// </summary>
        [Serializable()]
        public class CachedAtoms
        {
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundOne;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundTwo;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundThree;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundFour;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundFive;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundSix;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundSeven;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundEight;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundNine;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundTen;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundEleven=null;
            /// <summary>
            /// Holds ("System.Data.DataTable") once RunPrepare has built it; from then on, every
            /// call of any prepare closure instance gets this same object.
            /// </summary>
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound SupportChainCache=null;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundTwelve;
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SqlParameterTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.SqlClient.SqlParameter");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OracleCommandTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.OracleClient.OracleCommand");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SqlCommandTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.SqlClient.SqlCommand");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OpenSocketName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("OpenSocket");
            /// <summary>
            /// Second argument that InvokeSupportChain passes to %dot, after the %id result.
            /// </summary>
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DocumentManagerTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("XmlSaxDocumentManager");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom TargetName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FileStreamTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.IO.FileStream");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DirectoryInfoTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.IO.DirectoryInfo");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OracleConnectionTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.OracleClient.OracleConnection");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OracleParameterTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.OracleClient.OracleParameter");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NullName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("null");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NetworkSupportName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("NetworkSupport");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OdbcConnectionTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.Odbc.OdbcConnection");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SqlConnectionTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.SqlClient.SqlConnection");
            /// <summary>
            /// Head of the one-element argument that RunPrepare builds for %id.
            /// </summary>
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DataTableTypeName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.DataTable");
            public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NetworkOpenSocketName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("NetworkSupport.OpenSocket");

            /// <summary>
            /// Runs before the first access to any CachedAtoms member and leaves every compound
            /// slot null, so the first RunPrepare call takes the branch that builds and stores the
            /// argument.
            /// </summary>
            static CachedAtoms()
            {
                CachedCompoundOne = null;
                CachedCompoundTwo = null;
                CachedCompoundThree = null;
                CachedCompoundFour = null;
                CachedCompoundFive = null;
                CachedCompoundSix = null;
                CachedCompoundSeven = null;
                CachedCompoundEight = null;
                CachedCompoundNine = null;
                CachedCompoundTen = null;
                CachedCompoundEleven = null;
                SupportChainCache = null;
                CachedCompoundTwelve = null;
            }
        }
    }
    //endsection compounds
}
