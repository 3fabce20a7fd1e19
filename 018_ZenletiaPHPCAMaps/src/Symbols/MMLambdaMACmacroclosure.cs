using System;using Zenletia.Kablok.Runtime.parser.sexpressions.strings;using Zenletia.Kablok.Runtime.parser;using Zenletia.Kablok.Runtime.evaluator.environments;using Zenletia.Kablok.Runtime.parser.sexpressions;using System.Text;using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;using Zenletia.Kablok.Runtime.parser.sexpressions.lists;using Zenletia.Kablok.Runtime.parser.sexpressions.streams;using Zenletia.Kablok.Runtime.evaluator.streams;using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;using Zenletia.Kablok.Runtime;using Zenletia.Kablok.Runtime.evaluator; 
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps.Symbols{
   using Zenletia.Kablok.Runtime;
   using Zenletia.Kablok.Runtime.evaluator;
   using Zenletia.Kablok.Runtime.evaluator.environments;
   using Zenletia.Kablok.Runtime.evaluator.streams;
   using Zenletia.Kablok.Runtime.exceptions;
   using Zenletia.Kablok.Runtime.matcher;
   using Zenletia.Kablok.Runtime.parser;
   using Zenletia.Kablok.Runtime.parser.sexpressions;
   using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
   using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
   using Zenletia.Kablok.Runtime.parser.sexpressions.streams;
   using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
   using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
}
