/*
 * Defines a body-declaration type constructor for an s-expression evaluator, plus closures that
 * keep a running header and footer comment value for it. When the constructor's body runs,
 * execbody first defines header-comments and footer-comments, each set to the environment's
 * segment function applied to an empty list, and binds four CommentClosure instances (ids 0 to 3)
 * beside them; it then binds totype, pre-process and trans to rule closures. Each CommentClosure
 * is a two-step adder or a getter, chosen by its id, and works through the environment it
 * captured, so all four share that environment's stored values. match splits a call form into its
 * first element and a segment holding the rest.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot2_mtq
{
    /// <summary>
    /// Callable that picks its behaviour from closureid: 0 adds to header-comments, 1 reads
    /// header-comments, 2 adds to footer-comments and 3 reads footer-comments; ids come from
    /// DefineCommentVariables.
    /// </summary>
    [Serializable]
    public class CommentClosure : ClosureAtom
    {
        #region Private Fields

        /// <summary>
        /// Selects the switch case in apply; any value outside 0 to 3 makes apply return null.
        /// </summary>
        private int closureid = 0;

        #endregion

        #region Constructors
        
        /// <summary>
        /// The captured env is the environment whose header-comments and footer-comments variables
        /// the closure reads and updates.
        /// </summary>
        public CommentClosure(int cid, Environment env, Globals globals)
            : base(env)
        {closureid = cid;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adders first try to build a frame from args and, on success, run the update in env
        /// extended by that frame; getters accept only an empty argument list. Whenever an argument
        /// check fails, valueFromSuspensions ends as the empty stream and the fallback after the
        /// switch decides the result from exp.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            // Result returned to the caller; it stays null unless a case or the fallback assigns
            // it.
            Flowable current = null;
            // Doubles as a failure flag: the empty stream here means the arguments were rejected.
            Flowable valueFromSuspensions = null;
            switch(closureid){
                case 3:
                    // A getter called with any argument is rejected and falls through to the
                    // fallback.
                    if(args != Compound.nil){
                        valueFromSuspensions = KStream.theEmptyStream;
                    }
                    else{
                        // The getter needs no bindings, so env is extended with the head of the
                        // empty frame before the lookup.
                        Frame specBinding3243875 = PairFrame.nil;
                        current = this.GetFooterComments(   
                            env.adjoin((Frame) specBinding3243875.getHead()),
                            globals
                        );
                    }
                    break;
                case 2:
                    valueFromSuspensions = this.BuildFooterCommentFrame(   
                        args, 
                        env, 
                        globals
                    );
                    // Only a built frame, meaning exactly one argument was given, leads to the
                    // update; otherwise the fallback handles the call.
                    if(valueFromSuspensions != KStream.theEmptyStream)
                        current = this.AddFooterComments(   
                            env.adjoin((Frame) valueFromSuspensions.getHead()),
                            globals
                        );
                    break;
                case 1:
                    if(args != Compound.nil){
                        valueFromSuspensions = KStream.theEmptyStream;
                    }
                    else{
                        Frame specBinding3243871 = PairFrame.nil;
                        current = this.GetHeaderComments(   
                            env.adjoin((Frame) specBinding3243871.getHead()),
                            globals
                        );
                    }
                    break;
                case 0:
                    valueFromSuspensions = this.BuildHeaderCommentFrame(   
                        args, 
                        env, 
                        globals
                    );
                    if(valueFromSuspensions != KStream.theEmptyStream)
                        current = this.AddHeaderComments(   
                            env.adjoin((Frame) valueFromSuspensions.getHead()),
                            globals
                        );
                    break;
                // Neither local is assigned here, so an unknown id skips the fallback and apply
                // returns null.
                default:
                    break;
            }
            // Reached only after a rejected argument list: the result then depends on exp, the
            // expression the caller passes in.
            if(valueFromSuspensions == KStream.theEmptyStream)
            {
                // A callxoperator expression turns the failure into the empty stream instead of an
                // error.
                if(exp == SymbolNames.CallXOperator)
                    current = KStream.theEmptyStream;
                else{
                    // Any other symbol is returned unchanged; a non-symbol expression raises
                    // OutOfTheLanguageException.
                    if(exp is SymbolAtom)
                        current = exp;
                    else
                        throw new OutOfTheLanguageException(exp);
                }
            }
            return current;
        }
        /// <summary>
        /// Returns the current footer-comments value as seen from env, after earlier
        /// add-footer-comments calls have replaced it.
        /// </summary>
        public Flowable GetFooterComments( 
            Environment env,
            Globals globals){
            return env.lookupVariable(SymbolNames.FooterComments);
        }
        /// <summary>
        /// Accepts exactly one argument: for args (c) it returns a frame binding comments to c,
        /// while () or (a b) yield the empty stream, which apply treats as a mismatch.
        /// </summary>
        public Flowable BuildFooterCommentFrame( 
            Compound exp,
            Environment env,
            Globals globals){
            Frame cframe =  PairFrame.nil;
            // Checking that cdr is nil is what limits the call to a single argument.
            if(exp != Compound.nil &&  exp.cdr ==  Compound.nil){
                cframe = cframe.addBinding(
                    new Binding(
                        SymbolNames.Comments,
                        (Flowable) exp.car)
                    );
                return cframe;
            }
            else
                return KStream.theEmptyStream;

        }
        /// <summary>
        /// Builds an argument list from the current footer-comments value followed by the comments
        /// value bound by BuildFooterCommentFrame, passes it to the segment function, and stores
        /// the result back into footer-comments. The returned value is whatever setVariable
        /// returns, not the new segment.
        /// </summary>
        public Flowable AddFooterComments( 
            Environment env,
            Globals globals){
            return env.setVariable(SymbolNames.FooterComments,
		env.lookupVariable(SymbolNames.Segment).apply(
    		env.lookupVariable(SymbolNames.FooterComments).crossAppend( 
    		    env.lookupVariable(SymbolNames.Comments).crossAppend( 
    		        (Flowable) Compound.nil
                )
            ), null, globals));
        }
        /// <summary>
        /// Header counterpart of GetFooterComments, reading header-comments instead.
        /// </summary>
        public Flowable GetHeaderComments( 
            Environment env,
            Globals globals){
            return env.lookupVariable(SymbolNames.HeaderComments);
        }
        /// <summary>
        /// Same one-argument rule as BuildFooterCommentFrame, binding comments for the header
        /// update.
        /// </summary>
        public Flowable BuildHeaderCommentFrame( 
            Compound exp,
            Environment env,
            Globals globals){
            Frame cframe =  PairFrame.nil;
            if(exp != Compound.nil &&  exp.cdr ==  Compound.nil){
                cframe = cframe.addBinding(
                    new Binding(
                        SymbolNames.Comments,
                        (Flowable) exp.car)
                    );
                return cframe;
            }
            else
                return KStream.theEmptyStream;

        }
        /// <summary>
        /// Same steps as AddFooterComments, applied to header-comments: the old value and the new
        /// comments go through the segment function, and the result replaces the stored value.
        /// </summary>
        public Flowable AddHeaderComments( 
            Environment env,
            Globals globals){
            return env.setVariable(SymbolNames.HeaderComments,
		env.lookupVariable(SymbolNames.Segment).apply(
    		env.lookupVariable(SymbolNames.HeaderComments).crossAppend( 
    		    env.lookupVariable(SymbolNames.Comments).crossAppend( 
    		        (Flowable) Compound.nil
                )
            ), null, globals));
        }

        #endregion
    }
    /// <summary>
    /// Type constructor registered under vj-body-decl; its match splits call forms and its execbody
    /// sets up the comment variables and rule functions in its environment.
    /// </summary>
    [Serializable]
    public class BodyDeclarationConstructor : TypeConstructor
    {
        /// <summary>
        /// Binds functor in env to a new constructor; since the constructor also binds vj-body-decl
        /// in env, that one call leaves two names pointing at the same instance.
        /// </summary>
        public static Flowable DefineBodyDeclaration( 
            SymbolAtom functor, 
            Environment env, 
            Globals globals ){
            
            // The instance captures env and globals, so later execbody and match calls work in
            // this environment.
            return env.defineVariable(functor, (Flowable) new BodyDeclarationConstructor(env,globals));
        }
        /// <summary>
        /// The comment variables and closures are defined first, and every result is forced, before
        /// the three rule closures are bound.
        /// </summary>
        public override void execbody( 
            Environment env, 
            Globals globals ){
            // forceAllSolutions makes the definitions take effect now rather than when their
            // result is next consumed.
            this.DefineCommentVariables(env, globals).forceAllSolutions();
            env.defineVariable( 
                    SymbolNames.ToTypeFunction, 
                    (Flowable) new RuleClosure(0, env, globals));
            env.defineVariable( 
                    SymbolNames.PreProcess, 
                    (Flowable) new RuleClosure(1, env, globals));
            env.defineVariable( 
                    SymbolNames.Trans, 
                    (Flowable) new RuleClosure(2, env, globals));
        }
        /// <summary>
        /// Each definition is forced right away, in order: the stored value comes before its adder
        /// and getter. segment must already be defined in env, because it is looked up and applied
        /// while the initial empty header and footer values are built.
        /// </summary>
        public Flowable DefineCommentVariables( 
            Environment env,
            Globals globals){
            ((Sexp)env.defineVariable(
                    SymbolNames.HeaderComments, 
                    env.lookupVariable(
                        SymbolNames.Segment
                    ).apply(
                        (Compound)Compound.nil, 
                        null, 
                        globals
                    ))
            ).forceAllSolutions();
            ((Sexp)env.defineVariable(
                    SymbolNames.AddHeaderCommentsSymbol, 
                    (Flowable) new CommentClosure(0, env, globals))
            ).forceAllSolutions();
            ((Sexp)env.defineVariable(
                    SymbolNames.GetHeaderCommentsSymbol, 
                    (Flowable) new CommentClosure(1, env, globals))
            ).forceAllSolutions();
            ((Sexp)env.defineVariable(
                    SymbolNames.FooterComments, 
                    env.lookupVariable(
                        SymbolNames.Segment
                    ).apply(
                        (Compound)Compound.nil, 
                        null, 
                        globals))
            ).forceAllSolutions();
            ((Sexp)env.defineVariable(
                    SymbolNames.AddFooterCommentsSymbol, 
                    (Flowable) new CommentClosure(2, env, globals))
            ).forceAllSolutions();
            // The last definition is returned without forcing; execbody forces it.
            return env.defineVariable(
                    SymbolNames.GetFooterCommentsSymbol, 
                    (Flowable) new CommentClosure(3, env, globals));
        }
        /// <summary>
        /// Passes $static-var to the base constructor, records env and globals for later use, sets
        /// the type to vj-body-decl and registers the instance under that name in e.
        /// </summary>
        public BodyDeclarationConstructor(
            Environment e, 
            Globals g) :
            base( SymbolNames.StaticVar )
        {
            this.env = e;
            this.globals = g;
            this.type = SymbolNames.BodyDecl;
            // This binding is made in e whenever an instance is constructed, so a newer instance
            // replaces an older one under vj-body-decl in the same environment.
            e.defineVariable( SymbolNames.BodyDecl, (Flowable) this);
        }
        /// <summary>
        /// Matches a non-empty form: for (x a b) it binds var to x and value to a segment over (a
        /// b); for a one-element form (x), value becomes a segment over the empty list. An empty
        /// form gives the empty stream, meaning no match.
        /// </summary>
        public override Flowable match( 
            Compound exp, 
            Environment env, 
            Globals globals )
        {
            Frame cframe = PairFrame.nil;
            // Only the first element is taken here; the rest goes to the value segment however
            // long it is.
            if(exp !=  Compound.nil){
                cframe = cframe.addBinding(
                    new Binding(
                        SymbolNames.Var,
                        (Flowable) exp.car));
                // After this step exp holds only the tail, which AddValueSegment wraps.
                exp = exp.cdr;
            }else
                return KStream.theEmptyStream;
            
            return 
                this.AddValueSegment( 
                exp,
                exp,
                cframe, 
                env, 
                globals);
        }

        /// <summary>
        /// Adds a value binding to cframe whose SegmentAtom spans exp up to the empty list, which
        /// covers the whole remaining tail, and returns the extended frame as the match result.
        /// </summary>
        public Flowable AddValueSegment( 
             Compound exp, 
             Compound iseg, 
             Frame cframe,
             Environment env,
             Globals globals){
            // Frames are rebuilt by addBinding rather than changed in place, so the result has to
            // be assigned back before it is returned.
            cframe = cframe.addBinding(
                     new Binding(
                         SymbolNames.Value,
                         (Flowable) 
                         new SegmentAtom(
                         exp,
                       (Compound) Compound.nil)));
            return cframe;
        }
    }
    /// <summary>
    /// Symbols for the evaluator, each interned once through SymbolTable.getSymbol when the class
    /// is first used, so the reference comparisons in this code match symbols obtained from the
    /// same table.
    /// </summary>
    [Serializable]
    public class SymbolNames
    {
        /// <summary>
        /// Symbols are fixed by the text passed to getSymbol; changing a string changes which
        /// environment variable or function the code reaches.
        /// </summary>
        public static SymbolAtom InsideFunction = SymbolTable.getSymbol("*inside-function*");
        public static SymbolAtom SetContextClassification = SymbolTable.getSymbol("set-context-classification");
        public static SymbolAtom TypeName = SymbolTable.getSymbol("type-name");
        public static SymbolAtom HeaderComments = SymbolTable.getSymbol("header-comments");
        public static SymbolAtom AddHeaderCommentsSymbol = SymbolTable.getSymbol("add-header-comments");
        public static SymbolAtom Comments = SymbolTable.getSymbol("comments");
        public static SymbolAtom GetHeaderCommentsSymbol = SymbolTable.getSymbol("get-header-comments");
        public static SymbolAtom FooterComments = SymbolTable.getSymbol("footer-comments");
        public static SymbolAtom AddFooterCommentsSymbol = SymbolTable.getSymbol("add-footer-comments");
        public static SymbolAtom GetFooterCommentsSymbol = SymbolTable.getSymbol("get-footer-comments");
        public static SymbolAtom NewName = SymbolTable.getSymbol("new-name");
        public static SymbolAtom CurrentMethod = SymbolTable.getSymbol("*current-method*");
        public static SymbolAtom AddGlobalVar = SymbolTable.getSymbol("st+add-global-var");
        public static SymbolAtom IsNull = SymbolTable.getSymbol("null?");
        public static SymbolAtom SetVarInitValue = SymbolTable.getSymbol("st+set-var-init-value");
        public static SymbolAtom GetCompleteName = SymbolTable.getSymbol("get-complete-name");
        public static SymbolAtom RenamingTable = SymbolTable.getSymbol("*renaming-table*");
        public static SymbolAtom StaticVar = SymbolTable.getSymbol("$static-var");
        public static SymbolAtom ExpressionPair = SymbolTable.getSymbol("epair");
        public static SymbolAtom OutSymbol = SymbolTable.getSymbol("$out");
        public static SymbolAtom InOutSymbol = SymbolTable.getSymbol("$inout");
        public static SymbolAtom InOut = SymbolTable.getSymbol("in-out");
        public static SymbolAtom InitSymbol = SymbolTable.getSymbol("$$init");
        public static SymbolAtom InitExpression = SymbolTable.getSymbol("init-expression");
        public static SymbolAtom DimensionOpt = SymbolTable.getSymbol("dimension-opt");
        public static SymbolAtom IsInOut = SymbolTable.getSymbol("in-out?");
        public static SymbolAtom GetExpType = SymbolTable.getSymbol("get-exp-type");
        public static SymbolAtom NewType = SymbolTable.getSymbol("new-type");
        public static SymbolAtom InOutPl = SymbolTable.getSymbol("in-out-pl");
        public static SymbolAtom OutMarker = SymbolTable.getSymbol("%out");
        public static SymbolAtom ByRefMarker = SymbolTable.getSymbol("%byref");
        public static SymbolAtom VariableMarker = SymbolTable.getSymbol("%variable");
        public static SymbolAtom VarMarker = SymbolTable.getSymbol("%var");
        public static SymbolAtom CSharp = SymbolTable.getSymbol("csharp");
        public static SymbolAtom ParamSymbol = SymbolTable.getSymbol("$param");
        public static SymbolAtom ParamDecl = SymbolTable.getSymbol("vj-param-decl");
        public static SymbolAtom BodyDecl = SymbolTable.getSymbol("vj-body-decl");
        public static SymbolAtom Type = SymbolTable.getSymbol("type");
        public static SymbolAtom StarToType = SymbolTable.getSymbol("*totype*");
        public static SymbolAtom PutHash = SymbolTable.getSymbol("puthash");
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("$id");
        public static SymbolAtom PreProcess = SymbolTable.getSymbol("pre-process");
        public static SymbolAtom Op1Type = SymbolTable.getSymbol("op1type");
        public static SymbolAtom ArraySymbol = SymbolTable.getSymbol("$array");
        public static SymbolAtom TmpOp1Type = SymbolTable.getSymbol("tmp-op1type");
        public static SymbolAtom Arrow = SymbolTable.getSymbol(":-->");
        public static SymbolAtom Var = SymbolTable.getSymbol("var");
        public static SymbolAtom Joint = SymbolTable.getSymbol("joint");
        public static SymbolAtom RemoveVar = SymbolTable.getSymbol("st+remove-var");
        public static SymbolAtom GetHash = SymbolTable.getSymbol("gethash");
        public static SymbolAtom AddGlobalReference = SymbolTable.getSymbol("add-global-reference");
        public static SymbolAtom ArrowOp = SymbolTable.getSymbol("->");
        public static SymbolAtom GetTypeSymbol = SymbolTable.getSymbol("get-type");
        public static SymbolAtom ProcessingClass = SymbolTable.getSymbol("processing-class");
        public static SymbolAtom StSymbol = SymbolTable.getSymbol("*st*");
        public static SymbolAtom RenameIfNeeded = SymbolTable.getSymbol("rename-if-needed");
        public static SymbolAtom ProcessingFunction = SymbolTable.getSymbol("processing-function");
        public static SymbolAtom ExpressionName = SymbolTable.getSymbol("expression-name");
        public static SymbolAtom ScopeKeyword = SymbolTable.getSymbol("sco");
        public static SymbolAtom DefaultValueTypes = SymbolTable.getSymbol("*default-value-types*");
        public static SymbolAtom EmptyMarker = SymbolTable.getSymbol(":empty");
        public static SymbolAtom Value = SymbolTable.getSymbol("value");
        public static SymbolAtom InsideClass = SymbolTable.getSymbol("*inside-class*");
        public static SymbolAtom Trans = SymbolTable.getSymbol("trans");
        public static SymbolAtom ValueType = SymbolTable.getSymbol("valuetype");
        public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
        public static SymbolAtom ZMarker = SymbolTable.getSymbol("z");
        public static SymbolAtom IsEmptySegment = SymbolTable.getSymbol("empty-segment?");
        public static SymbolAtom InParam = SymbolTable.getSymbol("$in");
        public static SymbolAtom ToTypeFunction = SymbolTable.getSymbol("totype");
        public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
        public static SymbolAtom StaticMarker = SymbolTable.getSymbol("%static");
        public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
        public static SymbolAtom NameSymbol = SymbolTable.getSymbol("name");
        public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
        public static SymbolAtom YSymbol = SymbolTable.getSymbol("y");
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom Scope = SymbolTable.getSymbol("scope");
    }
    /// <summary>
    /// String atoms created once, so every use of a field refers to the same instance.
    /// </summary>
    [Serializable]
    public class StringConstants
    {
        public static StringAtom EmptyString = new StringAtom("");
        public static StringAtom GlobalStaticPrefix = new StringAtom("GlobalStatic_");
        public static StringAtom Dot = new StringAtom(".");
        public static StringAtom Underscore = new StringAtom("_");
    }
}
